using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace IxdeZo.Data
{
    /// <summary>
    /// The jewel table, and the current hero's jewels: how many of each kind are in the bag and how
    /// many are equipped.
    /// </summary>
    public class JewelManager : Singleton<JewelManager>
    {
        /// <summary>
        /// Every kind of jewel of the jewel table, by ID.
        /// </summary>
        public Dictionary<int, JewelBaseInfo> AllJewelList = new Dictionary<int, JewelBaseInfo>();

        /// <summary>
        /// Jewel ID to the count in the bag.
        /// </summary>
        public Dictionary<ObscuredInt, ObscuredInt> JewelsBag = new Dictionary<ObscuredInt, ObscuredInt>();
        /// <summary>
        /// Jewel ID to the count equipped.
        /// </summary>
        public Dictionary<ObscuredInt, ObscuredInt> EquipedJewelList = new Dictionary<ObscuredInt, ObscuredInt>();

        /// <summary>
        /// Puts jewels into the bag, saves it and casts "JewelChange" on "Data".
        /// </summary>
        public void AddJewel(int id, int num)
        {
            JewelsBag[id] = (JewelsBag.ContainsKey(id) ? (int)JewelsBag[id] : 0) + num;
            LocalSaveDataManager.Instance.SaveHeroData("_JewelBag", ToSaveList(JewelsBag));
            Singleton<MessageManager>.Instance.CastEvent("Data", "JewelChange");
        }

        public void SaveEquipedList(out List<EquipJewelSaveData> outSaveList)
        {
            outSaveList = ToSaveList(EquipedJewelList);
            LocalSaveDataManager.Instance.SaveHeroData("_EquipedJewel", outSaveList);
        }

        [SingletonData("Init")]
        public override void InitLocalData()
        {
            foreach (JewelData data in LocalData.Instance.AllJewelData)
            {
                AllJewelList.Add(data.Id, new JewelBaseInfo(data));
            }
        }

        [SingletonData("NewHeroData")]
        public override void InitNewHeroData()
        {
            JewelsBag.Clear();
            EquipedJewelList.Clear();
        }

        [SingletonData("LoadData")]
        public void LoadJewelData()
        {
            JewelsBag = FromSaveList(LocalSaveDataManager.Instance.LoadHeroDataList<EquipJewelSaveData>("_JewelBag"));
            EquipedJewelList = FromSaveList(LocalSaveDataManager.Instance.LoadHeroDataList<EquipJewelSaveData>("_EquipedJewel"));
        }

        private static List<EquipJewelSaveData> ToSaveList(Dictionary<ObscuredInt, ObscuredInt> jewels)
        {
            List<EquipJewelSaveData> list = new List<EquipJewelSaveData>();
            foreach (KeyValuePair<ObscuredInt, ObscuredInt> pair in jewels)
            {
                EquipJewelSaveData data = new EquipJewelSaveData();
                data.JewelId = pair.Key;
                data.Num = pair.Value;
                list.Add(data);
            }
            return list;
        }

        private static Dictionary<ObscuredInt, ObscuredInt> FromSaveList(List<EquipJewelSaveData> list)
        {
            Dictionary<ObscuredInt, ObscuredInt> jewels = new Dictionary<ObscuredInt, ObscuredInt>();
            if (list != null)
            {
                foreach (EquipJewelSaveData data in list)
                {
                    jewels.Add(data.JewelId, data.Num);
                }
            }
            return jewels;
        }
    }
}
