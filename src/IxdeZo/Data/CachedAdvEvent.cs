namespace IxdeZo.Data
{
    /// <summary>
    /// An event grid reached and not yet played (fight, question, merchant, totem). One left
    /// behind by a later throw is missed: it then costs Price diamonds to play.
    /// </summary>
    public class CachedAdvEvent
    {
        public AdvGridType GridType;
        public bool NeedDiamond;
        public int Price;
        public AdvQuestionInfo CachedQuestionInfo;
    }
}
