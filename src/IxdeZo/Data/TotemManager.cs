using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The current hero's totems, the totem level at which each pet slot opens, and the pets that
    /// sit in a totem.
    /// </summary>
    public class TotemManager : Singleton<TotemManager>
    {
        public List<TotemInfo> TotemList = new List<TotemInfo>();
        /// <summary>The totem level at which each slot (ids 1 to 3; 0 is not a slot) opens.</summary>
        public List<int> SlotUnlockLevel = new List<int> { 0, 1, 5, 10 };
        /// <summary>The material that a level-up from each level, and a rank-up from each rank, costs.</summary>
        public Dictionary<int, int> TotemLevelUpCostInfo = new Dictionary<int, int>();
        public Dictionary<int, int> TotemRankUpCostInfo = new Dictionary<int, int>();

        [SingletonData("Init")]
        public override void InitLocalData()
        {
            foreach (TotemLevelUpCostData data in LocalData.Instance.TotemLevelUpDataList)
            {
                TotemLevelUpCostInfo[data.Level] = data.Cost;
            }
            foreach (TotemRankUpCostData data in LocalData.Instance.TotemRankUpDataList)
            {
                TotemRankUpCostInfo[data.Rank] = data.Cost;
            }
        }
        /// <summary>The IDs of the pets placed in any totem.</summary>
        public List<int> InsidePetIdList = new List<int>();

        [SingletonData("NewHeroData")]
        public override void InitNewHeroData()
        {
            TotemList.Clear();
            InsidePetIdList.Clear();
            List<List<int>> saved = LocalSaveDataManager.Instance.LoadHeroDataList<List<int>>("_TotemPet");
            List<List<int>> levels = LocalSaveDataManager.Instance.LoadHeroDataList<List<int>>("_TotemLevel");
            foreach (TotemData data in LocalData.Instance.TotemDataList)
            {
                TotemInfo totem = new TotemInfo(data) { CurLevel = 1 };
                if (levels != null && levels.Count > TotemList.Count)
                {
                    totem.CurLevel = levels[TotemList.Count][0];
                    totem.CurRank = levels[TotemList.Count][1];
                }
                foreach (ItemInfo item in new ItemInfo[] { totem.LevelUpItem, totem.RankUpItem })
                {
                    User.Me.CurHero.AddNewItem(item, 0, RewardSourceType.Other);
                }
                for (int i = 0; i < SlotUnlockLevel.Count; i++)
                {
                    int petId = saved != null && saved.Count > TotemList.Count ? saved[TotemList.Count][i] : 0;
                    totem.InsidePetList.Add(petId == 0 ? null : PetManager.Instance.AllPetList[petId]);
                }
                TotemList.Add(totem);
            }
            RefreshInsidePets();
        }

        [SingletonData("LoadData", new string[] { "IxdeZo.Data.PetManager.LoadPetData" })]
        public void LoadTotemData()
        {
            InitNewHeroData();
        }

        /// <summary>
        /// The pet's bonus in the slot: a tenth of its power, and a hundredth more for each slot
        /// after the first.
        /// </summary>
        public int GetPetTotemBonus(PetInfo pet, int slotId)
        {
            return pet.FightPower * (9 + slotId) / 100;
        }

        public void SaveTotemLevels()
        {
            LocalSaveDataManager.Instance.SaveHeroData("_TotemLevel", TotemList.ConvertAll(t => new List<int> { t.CurLevel, t.CurRank }));
        }

        public void SaveTotemPets()
        {
            RefreshInsidePets();
            LocalSaveDataManager.Instance.SaveHeroData("_TotemPet", TotemList.ConvertAll(t => t.InsidePetList.ConvertAll(p => p == null ? 0 : p.PetID)));
        }

        private void RefreshInsidePets()
        {
            InsidePetIdList.Clear();
            foreach (TotemInfo totem in TotemList)
            {
                InsidePetIdList.AddRange(totem.InsidePetList.FindAll(p => p != null).ConvertAll(p => p.PetID));
            }
        }
    }
}
