using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// Holds every genius of the genius table.
    /// </summary>
    public class GeniusManager : Singleton<GeniusManager>
    {
        /// <summary>
        /// In table order; the table's IDs run from 1, so ID n is at index n - 1.
        /// </summary>
        public List<GeniusInfo> AllGeniusList = new List<GeniusInfo>();

        [SingletonData("Init")]
        public override void InitLocalData()
        {
            foreach (GeniusData data in LocalData.Instance.GeniusDataList)
            {
                AllGeniusList.Add(new GeniusInfo(data));
            }
        }

        public GeniusInfo GetGeniusInfoById(int id)
        {
            return AllGeniusList.Find(t => t.Id == id);
        }

        /// <summary>
        /// A genius picked at random, with equal chances, among those of the quality level and
        /// occupation type.
        /// </summary>
        public GeniusInfo GetRandomGenius(int qualityLevel, GeniusOccupationType type)
        {
            List<GeniusInfo> list = AllGeniusList.FindAll(t => t.QualityLevel == qualityLevel && t.OccupationType == type);
            return list[UnityEngine.Random.Range(0, list.Count)];
        }
    }
}
