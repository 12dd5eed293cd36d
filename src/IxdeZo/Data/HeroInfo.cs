using System;
using System.Collections.Generic;
using System.Linq;
using IxdeZo.DataInterface;
using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// A hero of the account (User.Me.CurHero is the one being played): who it is, its level,
    /// currencies and progress, and what it has (equipment, items, skills, geniuses, fashions).
    /// Each part is saved locally under its own key and read back by Load.
    /// </summary>
    public class HeroInfo
    {
        public string HeroUUID;
        public string UserHeroName;
        public HeroType HeroType;

        /// <summary>The class's number (Knight 1 ... Mage 4).</summary>
        public int ID
        {
            get { return (int)HeroType; }
        }

        /// <summary>The hero's totems.</summary>
        public List<TotemInfo> MyTotemInfo
        {
            get { return Singleton<TotemManager>.Instance.TotemList; }
        }
        public int CurLevel;
        public int RoleLevel { get { return CurLevel; } }
        public float CurExp;
        public float Gold;
        private int diamond;
        private int meltValue;
        public int CurrentHonour;
        public int TotalHonour;
        public int FriendCoin;
        public int BagCapacity;
        public int CurMaxStage;
        /// <summary>
        /// Base attribute points not yet given to an attribute.
        /// </summary>
        public int LeftAttribute;
        public List<int> StageChestGetList = new List<int>();
        /// <summary>
        /// The level the hero is on in each dungeon, by the dungeon's ID (DungeonManager).
        /// </summary>
        public Dictionary<int, int> DungeonPassList = new Dictionary<int, int>();
        /// <summary>
        /// The hero's fighting power, as the power calculation last set it.
        /// </summary>
        public float TotalPower;
        public int CurrentPvpRank;
        public int TopPvpRank;
        public int PowerRank;
        public int BonusRank;
        public int StageRank;
        public int PvpDamageRank;
        public int BonusScore;
        public int FrameID;
        /// <summary>
        /// The points given to each base attribute.
        /// </summary>
        public FLAttribute UserAttri = new FLAttribute();

        public List<EquipInfo> BagEquipList = new List<EquipInfo>();
        /// <summary>
        /// The worn equipment: every position, null where nothing is worn.
        /// </summary>
        public Dictionary<EquipPos, EquipInfo> EquipedList = new Dictionary<EquipPos, EquipInfo>();
        /// <summary>
        /// The refining of every equipment position.
        /// </summary>
        public Dictionary<EquipPos, RefineInfo> PosRefineData = new Dictionary<EquipPos, RefineInfo>();
        /// <summary>
        /// The smithy's offers and their melt costs, keyed by the offer's slot.
        /// </summary>
        public Dictionary<int, EquipInfo> MakeEquipList = new Dictionary<int, EquipInfo>();
        public Dictionary<int, int> MakeEquipMeltCost = new Dictionary<int, int>();
        /// <summary>
        /// The count of each kind of item, keyed by ItemManager's object for the kind.
        /// </summary>
        public Dictionary<ItemInfo, int> ItemInfoList = new Dictionary<ItemInfo, int>();
        /// <summary>
        /// Every skill of the skill table, from level 1 until the saves say otherwise.
        /// </summary>
        public List<SkillInfo> SkillList = LocalData.Instance.SkillDataList.ConvertAll(t => new SkillInfo(t));
        public Dictionary<int, SkillInfo> SkillSlotInfo = new Dictionary<int, SkillInfo>();
        public List<GeniusInfo> GeniusList = new List<GeniusInfo>();
        /// <summary>The hero's pets (PetManager's CurrentPetList for the current hero).</summary>
        public List<PetInfo> MyPetInfoList = new List<PetInfo>();
        /// <summary>
        /// The genius in each slot; null for an empty slot.
        /// </summary>
        public Dictionary<int, GeniusInfo> GeniusSlotInfo = new Dictionary<int, GeniusInfo>();
        /// <summary>
        /// Genius ID to the count of its fragments; every genius of the table has an entry, as
        /// the callers read it by ID.
        /// </summary>
        public Dictionary<int, int> GeniusFragList = new Dictionary<int, int>();
        public List<FashionInfo> BagFashionList = new List<FashionInfo>();
        /// <summary>
        /// The fashion worn at each position (null where none is).
        /// </summary>
        public Dictionary<FashionPos, FashionInfo> BodyFashionList = Enum.GetValues(typeof(FashionPos)).Cast<FashionPos>()
            .ToDictionary(p => p, p => (FashionInfo)null);
        private List<ArtifactInfo> artifactList;

        /// <summary>
        /// The artifacts of the artifact table, as this hero has activated them.
        /// </summary>
        public List<ArtifactInfo> ArtifactList
        {
            get
            {
                if (artifactList == null)
                {
                    artifactList = LocalData.Instance.ArtifactDataList.ConvertAll(t => new ArtifactInfo(t));
                }
                return artifactList;
            }
        }

        /// <summary>
        /// The hero's upgrade level, as UpgradeManager counts it.
        /// </summary>
        public int UpgradeLevel
        {
            get { return UpgradeManager.Instance.UpgradeLevel; }
        }

        /// <summary>
        /// Reads the server's hero entry: "HeroUUID", "Name" and "HeroType", and, where present,
        /// the common data under the names SaveCommonData's fields have.
        /// </summary>
        public HeroInfo(JsonData data)
        {
            HeroUUID = data["HeroUUID"].ToString();
            UserHeroName = data["Name"].ToString();
            Singleton<GeniusManager>.Instance.AllGeniusList.ForEach(g => GeniusFragList[g.Id] = 0);
            HeroType = (HeroType)Enum.Parse(typeof(HeroType), data["HeroType"].ToString());
            CurLevel = (int)ReadOptional(data, "CurLevel");
            CurExp = ReadOptional(data, "CurExp");
            Gold = ReadOptional(data, "Gold");
            diamond = (int)ReadOptional(data, "Diamond");
            meltValue = (int)ReadOptional(data, "MeltValue");
            CurrentHonour = (int)ReadOptional(data, "CurrentHonour");
            TotalHonour = (int)ReadOptional(data, "TotalHonour");
            FriendCoin = (int)ReadOptional(data, "FriendCoin");
            BagCapacity = (int)ReadOptional(data, "BagCapacity");
            CurMaxStage = (int)ReadOptional(data, "CurMaxStage");
            LeftAttribute = (int)ReadOptional(data, "LeftAttribute");
            foreach (EquipPos pos in Enum.GetValues(typeof(EquipPos)))
            {
                EquipedList.Add(pos, null);
                RefineInfo refine = new RefineInfo();
                refine.EquipPosition = pos;
                PosRefineData.Add(pos, refine);
            }
        }

        /// <summary>
        /// A copy of another hero: the same values, in collections of its own.
        /// </summary>
        protected HeroInfo(HeroInfo hero)
        {
            HeroUUID = hero.HeroUUID;
            UserHeroName = hero.UserHeroName;
            HeroType = hero.HeroType;
            CurLevel = hero.CurLevel;
            CurExp = hero.CurExp;
            Gold = hero.Gold;
            diamond = hero.diamond;
            meltValue = hero.meltValue;
            CurrentHonour = hero.CurrentHonour;
            TotalHonour = hero.TotalHonour;
            FriendCoin = hero.FriendCoin;
            BagCapacity = hero.BagCapacity;
            CurMaxStage = hero.CurMaxStage;
            LeftAttribute = hero.LeftAttribute;
            StageChestGetList = new List<int>(hero.StageChestGetList);
            DungeonPassList = new Dictionary<int, int>(hero.DungeonPassList);
            TotalPower = hero.TotalPower;
            CurrentPvpRank = hero.CurrentPvpRank;
            TopPvpRank = hero.TopPvpRank;
            UserAttri = hero.UserAttri.Multiply(1f);
            BagEquipList = new List<EquipInfo>(hero.BagEquipList);
            EquipedList = new Dictionary<EquipPos, EquipInfo>(hero.EquipedList);
            PosRefineData = new Dictionary<EquipPos, RefineInfo>(hero.PosRefineData);
            MakeEquipList = new Dictionary<int, EquipInfo>(hero.MakeEquipList);
            MakeEquipMeltCost = new Dictionary<int, int>(hero.MakeEquipMeltCost);
            ItemInfoList = new Dictionary<ItemInfo, int>(hero.ItemInfoList);
            SkillList = new List<SkillInfo>(hero.SkillList);
            SkillSlotInfo = new Dictionary<int, SkillInfo>(hero.SkillSlotInfo);
            GeniusList = new List<GeniusInfo>(hero.GeniusList);
            GeniusSlotInfo = new Dictionary<int, GeniusInfo>(hero.GeniusSlotInfo);
            GeniusFragList = new Dictionary<int, int>(hero.GeniusFragList);
            BagFashionList = new List<FashionInfo>(hero.BagFashionList);
            BodyFashionList = new Dictionary<FashionPos, FashionInfo>(hero.BodyFashionList);
        }

        /// <summary>
        /// The slotted geniuses that have an effect for the battle and the rewards.
        /// </summary>
        public List<IGeniusData> MyGeniusList
        {
            get { return GeniusSlotInfo.Values.OfType<IGeniusData>().ToList(); }
        }

        /// <summary>
        /// Adds the experience. Each time it reaches what the level needs (LevelUpDataList) the
        /// level rises, up to the cap: UpgradeMaxLevelList's row 0 and the rows of the rebirths
        /// done (UpgradeManager.RebornAsMaxLevel). A rise is logged, cast as "LevelUp" on "Data"
        /// and saved.
        /// </summary>
        public void AddExp(float exp)
        {
            CurExp += exp;
            int from = CurLevel;
            int cap = LocalData.Instance.UpgradeMaxLevelList.Find(t => t.Id == 0).MaxLevel + UpgradeManager.Instance.RebornAsMaxLevel;
            HeroLevelUpData row = LocalData.Instance.LevelUpDataList.Find(t => t.Level == CurLevel);
            while (CurLevel < cap && CurExp >= row.NeedExp)
            {
                CurExp -= row.NeedExp;
                CurLevel++;
                row = LocalData.Instance.LevelUpDataList.Find(t => t.Level == CurLevel);
            }
            if (CurLevel > from)
            {
                TWLogManager.LogTWLevelUp(from, CurLevel);
                SaveCommonData();
                Singleton<MessageManager>.Instance.CastEvent("Data", "LevelUp");
            }
        }

        public bool IsBagFull
        {
            get { return BagEquipList.Count >= BagCapacity; }
        }

        public HeroInfo GetCopy()
        {
            return new HeroInfo(this);
        }

        /// <summary>
        /// Setting it casts "Diamond" on "Data" with the old and new values.
        /// </summary>
        public int Diamond
        {
            get { return diamond; }
            set
            {
                int oldValue = diamond;
                diamond = value;
                Singleton<MessageManager>.Instance.CastEvent("Data", oldValue, value, "Diamond");
            }
        }

        /// <summary>
        /// What melting gave and making spends. Setting it casts "Melt" on "Data" with the old and
        /// new values.
        /// </summary>
        public int MeltValue
        {
            get { return meltValue; }
            set
            {
                int oldValue = meltValue;
                meltValue = value;
                Singleton<MessageManager>.Instance.CastEvent("Data", oldValue, value, "Melt");
            }
        }

        /// <summary>
        /// The prefix of the hero's own keys in the preferences.
        /// </summary>
        public string BaseKey
        {
            get { return HeroUUID; }
        }

        private static float ReadOptional(JsonData data, string key)
        {
            return data.ContainsKey(key) ? float.Parse(data[key].ToString(), System.Globalization.CultureInfo.InvariantCulture) : 0f;
        }

        /// <summary>
        /// Puts the equipment into the bag even when the bag is full, marks it new and casts
        /// "GetEquip" on "Data"; saves the equipment when save is true.
        /// </summary>
        public void ForceAddEquipToBag(EquipInfo equip, RewardSourceType source, bool save)
        {
            equip.IsNew = true;
            BagEquipList.Add(equip);
            Singleton<MessageManager>.Instance.CastEvent("Data", "GetEquip");
            if (save)
            {
                SaveEquipData();
            }
        }

        /// <summary>
        /// Wears the bag piece in its position; the piece worn there before goes back to the bag
        /// and the position's sockets are made anew. Saves and casts "ChangeEquip" on "Data".
        /// </summary>
        public void WearEquip(EquipInfo equip)
        {
            EquipInfo old = EquipedList[equip.EquipPosition];
            BagEquipList.Remove(equip);
            if (old != null)
            {
                BagEquipList.Add(old);
            }
            equip.IsNew = false;
            EquipedList[equip.EquipPosition] = equip;
            Singleton<JewelManager>.Instance.ResetSockets(equip.EquipPosition, equip.JewelNum);
            SaveEquipData();
            Singleton<MessageManager>.Instance.CastEvent("Data", "ChangeEquip");
        }

        /// <summary>
        /// Takes off the piece worn in the position into the bag (its jewels go to the jewel bag).
        /// </summary>
        public void GetOffEquip(EquipPos pos)
        {
            BagEquipList.Add(EquipedList[pos]);
            EquipedList[pos] = null;
            Singleton<JewelManager>.Instance.ResetSockets(pos, 0);
            SaveEquipData();
            Singleton<MessageManager>.Instance.CastEvent("Data", "ChangeEquip");
        }

        /// <summary>
        /// Refines the position one level for its gold, saves and casts "Refine" on "Data".
        /// </summary>
        public void RefineLevelUp(EquipPos pos)
        {
            RefineInfo refine = PosRefineData[pos];
            Gold -= Singleton<EquipRefineManager>.Instance.RefineGoldCostDic[refine.CurLevel];
            refine.CurLevel += 1;
            SaveRefineData();
        }

        /// <summary>
        /// Raises the position's refine rank for its gold and items, saves and casts "Refine".
        /// </summary>
        public void RefineRankUp(EquipPos pos)
        {
            RefineInfo refine = PosRefineData[pos];
            RefineRankUpInfo cost = Singleton<EquipRefineManager>.Instance.RefineRankUpDic[refine.CurRank + 1];
            Gold -= cost.GoldCost;
            foreach (KeyValuePair<ItemInfo, int> item in cost.ExtraCostList)
            {
                ItemInfoList[item.Key] -= item.Value;
            }
            refine.CurRank += 1;
            string itemData;
            SaveItemData(out itemData);
            SaveRefineData();
        }

        private void SaveRefineData()
        {
            SaveCommonData();
            Dictionary<string, List<int>> refines = new Dictionary<string, List<int>>();
            foreach (RefineInfo refine in PosRefineData.Values)
            {
                refines.Add(refine.EquipPosition.ToString(), new List<int> { refine.CurLevel, refine.CurRank });
            }
            LocalSaveDataManager.Instance.SaveHeroData("_Refine", refines);
            Singleton<MessageManager>.Instance.CastEvent("Data", "Refine");
        }

        /// <summary>
        /// Pays the diamonds for the capacity, adds ten to it, saves and casts "EnlargeBagCap" on
        /// "Data".
        /// </summary>
        public void EnlargeBagCap()
        {
            Diamond -= Singleton<CommonData>.Instance.EnlargeBagCost[BagCapacity];
            BagCapacity += 10;
            SaveCommonData();
            Singleton<MessageManager>.Instance.CastEvent("Data", "EnlargeBagCap");
        }

        /// <summary>
        /// Adds items of the kind, saves them and casts "ItemChange" on "Data".
        /// </summary>
        public void AddNewItem(ItemInfo item, int num, RewardSourceType source)
        {
            ItemInfoList[item] = (ItemInfoList.ContainsKey(item) ? ItemInfoList[item] : 0) + num;
            string itemData;
            SaveItemData(out itemData);
            Singleton<MessageManager>.Instance.CastEvent("Data", "ItemChange");
        }

        public bool ContainsGenius(GeniusInfo genius)
        {
            return GeniusList.Exists(t => t.Id == genius.Id);
        }

        /// <summary>
        /// The hero learns the genius at level 1 for the fragments that its table asks to unlock
        /// it (unlockNextLevelHonour); a genius it has is left as it is.
        /// </summary>
        public void GainNewGenius(GeniusInfo genius)
        {
            if (!ContainsGenius(genius))
            {
                GeniusInfo newGenius = genius.GetCopy();
                newGenius.CurLevel = 1;
                GeniusList.Add(newGenius);
                GeniusFragList[genius.Id] -= genius.unlockNextLevelHonour;
                SaveGeniusData();
            }
        }

        public void AddGeniusFrag(int id, int num)
        {
            GeniusFragList[id] = (GeniusFragList.ContainsKey(id) ? GeniusFragList[id] : 0) + num;
            SaveGeniusData();
        }

        /// <summary>
        /// Takes fragments of the genius away and saves.
        /// </summary>
        public void ExpendGeniusFrag(int id, int num, IxviVexDataLog.ItemConsumeType consumeType)
        {
            GeniusFragList[id] -= num;
            SaveGeniusData();
        }

        /// <summary>
        /// The hero gains the fashion, marked new, unless it has one with the same ID already.
        /// </summary>
        public void GainFashion(FashionInfo fashion)
        {
            if (!BagFashionList.Exists(t => t.FasionId == fashion.FasionId))
            {
                fashion.IsNew = true;
                BagFashionList.Add(fashion);
                List<int> ids = BagFashionList.ConvertAll(t => t.FasionId);
                LocalSaveDataManager.Instance.SaveHeroData("_BagFashion", ids);
            }
        }

        /// <summary>
        /// Wears the fashion at its position (it is no longer new) and dresses the hero's role.
        /// </summary>
        public void WearFashion(FashionInfo fashion)
        {
            fashion.IsNew = false;
            BodyFashionList[fashion.FaPosition] = fashion;
            SaveBodyFashion();
        }

        public void GetOffFashion(FashionPos pos)
        {
            BodyFashionList[pos] = null;
            SaveBodyFashion();
        }

        private void SaveBodyFashion()
        {
            LocalSaveDataManager.Instance.SaveHeroData("_BodyFashion", BodyFashionList.Values.Where(t => t != null).ToList().ConvertAll(t => t.FasionId));
            Singleton<FashionManager>.Instance.RefreshMyselfRoleFashion();
            Singleton<MessageManager>.Instance.CastEvent("Data", "ChangeFashion");
        }

        public HeroCommonSaveData SaveCommonData()
        {
            HeroCommonSaveData data = new HeroCommonSaveData();
            data.BagCapacity = BagCapacity;
            data.CurMaxStage = CurMaxStage;
            data.LeftAttribute = LeftAttribute;
            data.CurLevel = CurLevel;
            data.CurExp = CurExp;
            data.Gold = Gold;
            data.MeltValue = MeltValue;
            data.CurrentHonour = CurrentHonour;
            data.TotalHonour = TotalHonour;
            data.FriendCoin = FriendCoin;
            data.Diamond = diamond;
            data.StageChestGetData = new List<int>(StageChestGetList);
            LocalSaveDataManager.Instance.SaveHeroData("_HeroCommon", data);
            return data;
        }

        public void SaveAttriData(out UserAttriSaveData data)
        {
            data = new UserAttriSaveData();
            data.Strength = UserAttri.Strength;
            data.Agility = UserAttri.Agility;
            data.Intelligence = UserAttri.Intelligence;
            data.Spirit = UserAttri.Spirit;
            data.Stamina = UserAttri.Stamina;
            data.Luck = UserAttri.Luck;
            LocalSaveDataManager.Instance.SaveHeroData("_HeroAttri", data);
        }

        public void SaveEquipData()
        {
            List<EquipSaveData> bag;
            List<EquipSaveData> wear;
            List<EquipSaveData> forge;
            string forgeCost;
            SaveEquipData(out bag, out wear, out forge, out forgeCost);
        }

        /// <summary>
        /// Saves the bag, the worn equipment and the smithy's offers (in slot order, with the melt
        /// costs as JSON text keyed by slot); the worn equipment's power is counted ("TotalPower").
        /// </summary>
        public void SaveEquipData(out List<EquipSaveData> bag, out List<EquipSaveData> wear, out List<EquipSaveData> forge, out string forgeCost)
        {
            bag = BagEquipList.ConvertAll(t => t.GetSaveData());
            wear = new List<EquipSaveData>();
            foreach (EquipInfo equip in EquipedList.Values)
            {
                if (equip != null)
                {
                    wear.Add(equip.GetSaveData());
                }
            }
            forge = new List<EquipSaveData>();
            List<int> slots = new List<int>(MakeEquipList.Keys);
            slots.Sort();
            foreach (int slot in slots)
            {
                forge.Add(MakeEquipList[slot].GetSaveData());
            }
            Dictionary<string, int> costs = new Dictionary<string, int>();
            foreach (KeyValuePair<int, int> cost in MakeEquipMeltCost)
            {
                costs.Add(cost.Key.ToString(), cost.Value);
            }
            forgeCost = JsonHelper.Serialize(costs);
            LocalSaveDataManager.Instance.SaveHeroData("_BagEquip", bag);
            LocalSaveDataManager.Instance.SaveHeroData("_WearEquip", wear);
            LocalSaveDataManager.Instance.SaveHeroData("_ForgeEquip", forge);
            LocalSaveDataManager.Instance.SaveHeroData("_ForgeCost", costs);
            Singleton<MessageManager>.Instance.CastEvent("TotalPower", "Attri");
        }

        /// <summary>
        /// Adds the skill to the hero's skills, unless the hero has it already.
        /// </summary>
        public void GainSkill(SkillInfo skill)
        {
            if (!SkillList.Exists(t => t.Id == skill.Id))
            {
                SkillList.Add(skill);
            }
        }

        /// <summary>
        /// Puts the hero's own copy of the skill in the slot, saves the skills and casts "EquipSkill"
        /// on "Data".
        /// </summary>
        public void EquipSkill(int slot, SkillInfo skill)
        {
            SkillSlotInfo[slot] = SkillList.Find(t => t.Id == skill.Id) ?? skill;
            List<SkillSaveData> skills;
            List<SkillSlotSaveData> slots;
            SaveSkillData(out skills, out slots);
            Singleton<MessageManager>.Instance.CastEvent("Data", "EquipSkill");
        }

        public void SaveSkillData(out List<SkillSaveData> skills, out List<SkillSlotSaveData> slots)
        {
            skills = SkillList.ConvertAll(t => new SkillSaveData { Id = t.Id, CurrentLevel = t.CurrentLevel });
            slots = new List<SkillSlotSaveData>();
            foreach (KeyValuePair<int, SkillInfo> slot in SkillSlotInfo)
            {
                if (slot.Value != null)
                {
                    slots.Add(new SkillSlotSaveData { SlotId = slot.Key, SkillId = slot.Value.Id });
                }
            }
            LocalSaveDataManager.Instance.SaveHeroData("_Skill", skills);
            LocalSaveDataManager.Instance.SaveHeroData("_SkillSlot", slots);
        }

        /// <summary>
        /// Saves the items as JSON text of item ID to count.
        /// </summary>
        public void SaveItemData(out string itemData)
        {
            Dictionary<string, int> counts = new Dictionary<string, int>();
            foreach (KeyValuePair<ItemInfo, int> item in ItemInfoList)
            {
                counts.Add(item.Key.ID.ToString(), item.Value);
            }
            itemData = JsonHelper.Serialize(counts);
            LocalSaveDataManager.Instance.SaveHeroData("_Item", counts);
        }

        public void SaveGeniusData()
        {
            List<GeniusSlotSaveData> slots = new List<GeniusSlotSaveData>();
            foreach (KeyValuePair<int, GeniusInfo> slot in GeniusSlotInfo)
            {
                if (slot.Value != null)
                {
                    slots.Add(new GeniusSlotSaveData(slot.Key, slot.Value.Id));
                }
            }
            List<GeniusFragSaveData> frags = new List<GeniusFragSaveData>();
            foreach (KeyValuePair<int, int> frag in GeniusFragList)
            {
                frags.Add(new GeniusFragSaveData(frag.Key, frag.Value));
            }
            LocalSaveDataManager.Instance.SaveHeroData("_Genius", GeniusList.ConvertAll(t => t.GetSaveData()));
            LocalSaveDataManager.Instance.SaveHeroData("_GeniusSlot", slots);
            LocalSaveDataManager.Instance.SaveHeroData("_GeniusFrag", frags);
            Singleton<MessageManager>.Instance.CastEvent("TotalPower", "Genius");
            Singleton<MessageManager>.Instance.CastEvent("Data", "GeniusChange");
        }

        /// <summary>
        /// Reads back every part that has been saved locally; parts never saved keep their values.
        /// The table managers must have built their tables first.
        /// </summary>
        public void Load()
        {
            LocalSaveDataManager saves = LocalSaveDataManager.Instance;
            HeroCommonSaveData common = saves.LoadHeroData<HeroCommonSaveData>("_HeroCommon");
            if (common != null)
            {
                BagCapacity = common.BagCapacity;
                CurMaxStage = common.CurMaxStage;
                LeftAttribute = common.LeftAttribute;
                CurLevel = common.CurLevel;
                CurExp = common.CurExp;
                Gold = common.Gold;
                meltValue = common.MeltValue;
                CurrentHonour = common.CurrentHonour;
                TotalHonour = common.TotalHonour;
                FriendCoin = common.FriendCoin;
                diamond = common.Diamond;
                StageChestGetList = common.StageChestGetData;
            }
            UserAttriSaveData attri = saves.LoadHeroData<UserAttriSaveData>("_HeroAttri");
            if (attri != null)
            {
                UserAttri.Strength = attri.Strength;
                UserAttri.Agility = attri.Agility;
                UserAttri.Intelligence = attri.Intelligence;
                UserAttri.Spirit = attri.Spirit;
                UserAttri.Stamina = attri.Stamina;
                UserAttri.Luck = attri.Luck;
            }
            LoadEquipData(saves);
            if (saves.ContainsKey("_Refine"))
            {
                foreach (KeyValuePair<string, List<int>> refine in saves.LoadHeroData<Dictionary<string, List<int>>>("_Refine"))
                {
                    RefineInfo info = PosRefineData[(EquipPos)Enum.Parse(typeof(EquipPos), refine.Key)];
                    info.CurLevel = refine.Value[0];
                    info.CurRank = refine.Value[1];
                }
            }
            LoadItemData(saves);
            LoadSkillData(saves);
            LoadGeniusData(saves);
            List<int> fashionIds = saves.LoadHeroDataList<int>("_BagFashion");
            if (fashionIds != null)
            {
                BagFashionList = fashionIds.ConvertAll(id => Singleton<FashionManager>.Instance.GetFashionById(id).GetCopy());
            }
            foreach (int id in saves.LoadHeroDataList<int>("_BodyFashion") ?? new List<int>())
            {
                FashionInfo worn = BagFashionList.Find(t => t.FasionId == id);
                BodyFashionList[worn.FaPosition] = worn;
            }
        }

        private void LoadEquipData(LocalSaveDataManager saves)
        {
            if (saves.ContainsKey("_BagEquip"))
            {
                BagEquipList = saves.LoadHeroDataList<EquipSaveData>("_BagEquip").ConvertAll(t => new EquipInfo(t, this));
                foreach (EquipPos pos in new List<EquipPos>(EquipedList.Keys))
                {
                    EquipedList[pos] = null;
                }
                foreach (EquipSaveData data in saves.LoadHeroDataList<EquipSaveData>("_WearEquip"))
                {
                    EquipInfo equip = new EquipInfo(data, this);
                    EquipedList[equip.EquipPosition] = equip;
                }
                MakeEquipList.Clear();
                MakeEquipMeltCost.Clear();
                List<EquipSaveData> forge = saves.LoadHeroDataList<EquipSaveData>("_ForgeEquip");
                Dictionary<string, int> costs = saves.LoadHeroData<Dictionary<string, int>>("_ForgeCost");
                List<int> slots = new List<string>(costs.Keys).ConvertAll(int.Parse);
                slots.Sort();
                for (int i = 0; i < slots.Count; i++)
                {
                    MakeEquipList.Add(slots[i], new EquipInfo(forge[i], this));
                    MakeEquipMeltCost.Add(slots[i], costs[slots[i].ToString()]);
                }
            }
        }

        private void LoadItemData(LocalSaveDataManager saves)
        {
            if (saves.ContainsKey("_Item"))
            {
                ItemInfoList.Clear();
                foreach (KeyValuePair<string, int> item in saves.LoadHeroData<Dictionary<string, int>>("_Item"))
                {
                    ItemInfoList.Add(Singleton<ItemManager>.Instance.AllItemDic[int.Parse(item.Key)], item.Value);
                }
            }
        }

        private void LoadSkillData(LocalSaveDataManager saves)
        {
            if (saves.ContainsKey("_Skill"))
            {
                SkillList.Clear();
                foreach (SkillSaveData data in saves.LoadHeroDataList<SkillSaveData>("_Skill"))
                {
                    SkillInfo skill = new SkillInfo(LocalData.Instance.SkillDataList.Find(t => t.ID == data.Id));
                    skill.CurrentLevel = data.CurrentLevel;
                    SkillList.Add(skill);
                }
                SkillSlotInfo.Clear();
                foreach (SkillSlotSaveData data in saves.LoadHeroDataList<SkillSlotSaveData>("_SkillSlot"))
                {
                    SkillSlotInfo.Add(data.SlotId, SkillList.Find(t => t.Id == data.SkillId));
                }
            }
        }

        private void LoadGeniusData(LocalSaveDataManager saves)
        {
            if (saves.ContainsKey("_Genius"))
            {
                GeniusList.Clear();
                foreach (GeniusSaveData data in saves.LoadHeroDataList<GeniusSaveData>("_Genius"))
                {
                    GeniusInfo genius = Singleton<GeniusManager>.Instance.GetGeniusInfoById(data.Id).GetCopy();
                    genius.CurLevel = data.CurLevel;
                    GeniusList.Add(genius);
                }
                GeniusSlotInfo.Clear();
                foreach (GeniusSlotSaveData data in saves.LoadHeroDataList<GeniusSlotSaveData>("_GeniusSlot"))
                {
                    GeniusSlotInfo.Add(data.SlotId, GeniusList.Find(t => t.Id == data.GeniusId));
                }
                foreach (GeniusFragSaveData data in saves.LoadHeroDataList<GeniusFragSaveData>("_GeniusFrag"))
                {
                    GeniusFragList[data.Id] = data.Num;
                }
            }
        }
    }
}
