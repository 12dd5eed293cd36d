using System;
namespace IxdeZo.Data
{
    [Serializable]//升階
    public class PetRankUpData
    {
        public int Id;//id
        public int NeedNum;//需求的空白符數量
        /// <summary>
        /// Life and Attack are floats, unlike the int cost, so stat gains can be fractional.
        /// </summary>
        public float Life;//生命
        public float Attack;//攻擊力
    }
}
