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
        /// <summary>The totem level at which each slot (from 0) opens.</summary>
        public List<int> SlotUnlockLevel = new List<int> { 1, 5, 10 };
        /// <summary>The IDs of the pets placed in any totem.</summary>
        public List<int> InsidePetIdList = new List<int>();

        [SingletonData("NewHeroData")]
        public override void InitNewHeroData()
        {
            TotemList.Clear();
            InsidePetIdList.Clear();
            List<List<int>> saved = LocalSaveDataManager.Instance.LoadHeroDataList<List<int>>("_TotemPet");
            foreach (TotemData data in LocalData.Instance.TotemDataList)
            {
                TotemInfo totem = new TotemInfo { CurLevel = 1 };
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
        /// The pet's bonus in the slot: a tenth of its power, and a tenth more for each slot after
        /// the first.
        /// </summary>
        public int GetPetTotemBonus(PetInfo pet, int slotId)
        {
            return pet.FightPower * (10 + slotId) / 100;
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
