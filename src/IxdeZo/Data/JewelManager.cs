using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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
        /// For each equipment position, its sockets (numbered from 1) and the jewel in each (null
        /// when empty).
        /// </summary>
        public Dictionary<EquipPos, Dictionary<ObscuredInt, JewelBaseInfo>> EquipJewelDic = new Dictionary<EquipPos, Dictionary<ObscuredInt, JewelBaseInfo>>();

        /// <summary>
        /// Puts jewels into the bag, saves it and casts "JewelChange" on "Data".
        /// </summary>
        public void AddJewel(int id, int num)
        {
            JewelsBag[id] = (JewelsBag.ContainsKey(id) ? (int)JewelsBag[id] : 0) + num;
            LocalSaveDataManager.Instance.SaveHeroData("_JewelBag", ToSaveList(JewelsBag));
            Singleton<MessageManager>.Instance.CastEvent("Data", "JewelChange");
        }

        /// <summary>
        /// The jewels being put together into the next level: up to three of one kind.
        /// </summary>
        public List<JewelBaseInfo> MeltJewelList = new List<JewelBaseInfo>();

        /// <summary>
        /// The jewels in the sockets of every position.
        /// </summary>
        public List<JewelBaseInfo> EquipedJewelRecords
        {
            get
            {
                List<JewelBaseInfo> list = new List<JewelBaseInfo>();
                foreach (Dictionary<ObscuredInt, JewelBaseInfo> sockets in EquipJewelDic.Values)
                {
                    list.AddRange(sockets.Values.Where(t => t != null));
                }
                return list;
            }
        }

        /// <summary>
        /// Makes the position's sockets anew (num empty ones, for the piece now worn there); its
        /// jewels go back to the bag.
        /// </summary>
        public void ResetSockets(EquipPos pos, int num)
        {
            UnloadOneEquipJewel(pos);
            EquipJewelDic[pos].Clear();
            for (int posId = 1; posId <= num; posId++)
            {
                EquipJewelDic[pos].Add(posId, null);
            }
            SaveSockets();
        }

        /// <summary>
        /// Puts a bag jewel into the socket (the jewel there before goes back to the bag) and casts
        /// "EquipJewel" on "Data".
        /// </summary>
        public void EquipJewel(JewelBaseInfo jewel, EquipPos pos, int posId)
        {
            TakeOut(pos, posId);
            EquipJewelDic[pos][posId] = jewel;
            Count(JewelsBag, jewel.Id, -1);
            Count(EquipedJewelList, jewel.Id, 1);
            SaveSockets();
            Singleton<MessageManager>.Instance.CastEvent("Data", "EquipJewel");
        }

        /// <summary>
        /// Takes the socket's jewel back to the bag and casts "UnEquipJewel" on "Data".
        /// </summary>
        public void UnEquipJewel(EquipPos pos, int posId)
        {
            TakeOut(pos, posId);
            SaveSockets();
            Singleton<MessageManager>.Instance.CastEvent("Data", "UnEquipJewel");
        }

        /// <summary>
        /// Takes every jewel of the kind out of the sockets and casts "UnloadOneKindJewel".
        /// </summary>
        public void UnloadOneKindJewel(int id)
        {
            foreach (KeyValuePair<EquipPos, Dictionary<ObscuredInt, JewelBaseInfo>> sockets in EquipJewelDic)
            {
                foreach (ObscuredInt posId in sockets.Value.Keys.ToList())
                {
                    if (sockets.Value[posId] != null && sockets.Value[posId].Id == id)
                    {
                        TakeOut(sockets.Key, posId);
                    }
                }
            }
            SaveSockets();
            Singleton<MessageManager>.Instance.CastEvent("Data", "UnloadOneKindJewel");
        }

        /// <summary>
        /// Takes the position's jewels out and casts "UnloadOneEquipJewel".
        /// </summary>
        public void UnloadOneEquipJewel(EquipPos pos)
        {
            foreach (ObscuredInt posId in EquipJewelDic[pos].Keys.ToList())
            {
                TakeOut(pos, posId);
            }
            SaveSockets();
            Singleton<MessageManager>.Instance.CastEvent("Data", "UnloadOneEquipJewel");
        }

        /// <summary>
        /// Takes every jewel out of the sockets and casts "UnloadAllJewel".
        /// </summary>
        public void UnloadAllJewel()
        {
            foreach (EquipPos pos in EquipJewelDic.Keys.ToList())
            {
                foreach (ObscuredInt posId in EquipJewelDic[pos].Keys.ToList())
                {
                    TakeOut(pos, posId);
                }
            }
            SaveSockets();
            Singleton<MessageManager>.Instance.CastEvent("Data", "UnloadAllJewel");
        }

        /// <summary>
        /// What the position's common jewels add: each its value to the attribute of its effect.
        /// </summary>
        public FLAttribute GetJewelPosAttribute(EquipPos pos)
        {
            FLAttribute attri = new FLAttribute();
            foreach (JewelBaseInfo jewel in EquipJewelDic[pos].Values)
            {
                if (jewel != null && jewel.ThisJewelType == JewelType.Common)
                {
                    FieldInfo field = typeof(FLAttribute).GetField(jewel.JewelEffectlType.ToString());
                    field.SetValue(attri, (float)field.GetValue(attri) + jewel.Value);
                }
            }
            return attri;
        }

        /// <summary>
        /// The super jewel in the position's sockets, or null.
        /// </summary>
        public SuperJewelInfo GetSuperJewelPos(EquipPos pos)
        {
            return EquipJewelDic[pos].Values.OfType<SuperJewelInfo>().FirstOrDefault();
        }

        /// <summary>
        /// Adds a bag jewel to those being put together: of one kind that has a next level, no more
        /// than three and no more than the bag holds. Casts "AddJewelToMeltList".
        /// </summary>
        public void AddJewelToMeltList(JewelBaseInfo jewel)
        {
            if (MeltJewelList.Count > 0 && MeltJewelList[0].Id != jewel.Id)
            {
                MeltJewelList.Clear();
            }
            if (MeltJewelList.Count < 3 && MeltJewelList.Count < JewelsBag[jewel.Id] && AllJewelList.ContainsKey(jewel.Id + 1))
            {
                MeltJewelList.Add(jewel);
            }
            Singleton<MessageManager>.Instance.CastEvent("Data", "AddJewelToMeltList");
        }

        public void ClearJewelList()
        {
            MeltJewelList.Clear();
            Singleton<MessageManager>.Instance.CastEvent("Data", "ClearJewelList");
        }

        /// <summary>
        /// Puts the three jewels of the list together into one of the next level for their price in
        /// gold, and casts "JewelLevelUp". Too little gold shows a message; fewer than three do nothing.
        /// </summary>
        public void JewelLevelUp()
        {
            if (MeltJewelList.Count < 3)
            {
                return;
            }
            if (!LevelUp(MeltJewelList[0]))
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_40"));
                return;
            }
            MeltJewelList.Clear();
            Singleton<MessageManager>.Instance.CastEvent("Data", "JewelLevelUp");
        }

        /// <summary>
        /// Puts together every three bag jewels of a kind, lowest levels first, while the gold lasts,
        /// and casts "AutoJewelLevelUp".
        /// </summary>
        public void AutoJewelLevelUp()
        {
            MeltJewelList.Clear();
            foreach (JewelBaseInfo jewel in AllJewelList.Values.OrderBy(t => t.Id).ToList())
            {
                while (JewelsBag.ContainsKey(jewel.Id) && JewelsBag[jewel.Id] >= 3 && AllJewelList.ContainsKey(jewel.Id + 1) && LevelUp(jewel))
                {
                }
            }
            Singleton<MessageManager>.Instance.CastEvent("Data", "AutoJewelLevelUp");
        }

        private bool LevelUp(JewelBaseInfo jewel)
        {
            if (User.Me.CurHero.Gold < jewel.Price)
            {
                return false;
            }
            User.Me.CurHero.Gold -= jewel.Price;
            User.Me.CurHero.SaveCommonData();
            Count(JewelsBag, jewel.Id, -3);
            AddJewel(jewel.Id + 1, 1);
            return true;
        }

        private void TakeOut(EquipPos pos, int posId)
        {
            JewelBaseInfo jewel = EquipJewelDic[pos][posId];
            if (jewel != null)
            {
                EquipJewelDic[pos][posId] = null;
                Count(EquipedJewelList, jewel.Id, -1);
                Count(JewelsBag, jewel.Id, 1);
            }
        }

        private static void Count(Dictionary<ObscuredInt, ObscuredInt> jewels, int id, int num)
        {
            jewels[id] = (jewels.ContainsKey(id) ? (int)jewels[id] : 0) + num;
        }

        /// <summary>
        /// Saves the bag, the equipped counts and the sockets.
        /// </summary>
        private void SaveSockets()
        {
            List<EquipJewelSaveData> equiped;
            SaveEquipedList(out equiped);
            LocalSaveDataManager.Instance.SaveHeroData("_JewelBag", ToSaveList(JewelsBag));
            List<EquipJewelSaveData> sockets = new List<EquipJewelSaveData>();
            foreach (KeyValuePair<EquipPos, Dictionary<ObscuredInt, JewelBaseInfo>> pair in EquipJewelDic)
            {
                foreach (KeyValuePair<ObscuredInt, JewelBaseInfo> socket in pair.Value)
                {
                    EquipJewelSaveData data = new EquipJewelSaveData();
                    data.JewelId = socket.Value == null ? 0 : socket.Value.Id;
                    data.Pos = pair.Key;
                    data.PosId = socket.Key;
                    sockets.Add(data);
                }
            }
            LocalSaveDataManager.Instance.SaveHeroData("_JewelSocket", sockets);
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
                AllJewelList.Add(data.Id, data.JewelType == JewelType.Super.ToString() ? new SuperJewelInfo(data) : new JewelBaseInfo(data));
            }
            foreach (EquipPos pos in System.Enum.GetValues(typeof(EquipPos)))
            {
                EquipJewelDic.Add(pos, new Dictionary<ObscuredInt, JewelBaseInfo>());
            }
        }

        [SingletonData("NewHeroData")]
        public override void InitNewHeroData()
        {
            JewelsBag.Clear();
            EquipedJewelList.Clear();
            foreach (Dictionary<ObscuredInt, JewelBaseInfo> sockets in EquipJewelDic.Values)
            {
                sockets.Clear();
            }
        }

        [SingletonData("LoadData")]
        public void LoadJewelData()
        {
            JewelsBag = FromSaveList(LocalSaveDataManager.Instance.LoadHeroDataList<EquipJewelSaveData>("_JewelBag"));
            EquipedJewelList = FromSaveList(LocalSaveDataManager.Instance.LoadHeroDataList<EquipJewelSaveData>("_EquipedJewel"));
            foreach (Dictionary<ObscuredInt, JewelBaseInfo> sockets in EquipJewelDic.Values)
            {
                sockets.Clear();
            }
            List<EquipJewelSaveData> saved = LocalSaveDataManager.Instance.LoadHeroDataList<EquipJewelSaveData>("_JewelSocket");
            if (saved != null)
            {
                foreach (EquipJewelSaveData data in saved)
                {
                    EquipJewelDic[data.Pos].Add(data.PosId, data.JewelId == 0 ? null : AllJewelList[data.JewelId]);
                }
            }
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
