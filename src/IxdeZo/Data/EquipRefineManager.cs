namespace IxdeZo.Data
{
    /// <summary>
    /// The refining of the current hero's equipment positions, as the artifacts read it.
    /// </summary>
    public class EquipRefineManager : Singleton<EquipRefineManager>
    {
        /// <summary>The number of equipment positions that are refined.</summary>
        public const int PosCount = 8;

        /// <summary>How many of the hero's positions are refined to the level or above.</summary>
        public int GetReachedRefineNum(int needLevel)
        {
            int num = 0;
            foreach (RefineInfo info in User.Me.CurHero.PosRefineData.Values)
            {
                if (info.CurLevel >= needLevel)
                {
                    num++;
                }
            }
            return num;
        }
    }
}
