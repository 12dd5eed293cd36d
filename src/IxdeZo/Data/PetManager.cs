using System;
using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The pets: every pet of the table, the ones the current hero has, their fragments and the
    /// assist slots.
    /// </summary>
    public class PetManager : Singleton<PetManager>
    {
        /// <summary>
        /// Every pet, keyed by ID. The hero's pets are these objects themselves.
        /// </summary>
        public Dictionary<int, PetInfo> AllPetList = new Dictionary<int, PetInfo>();
        public List<PetInfo> CurrentPetList = new List<PetInfo>();
        public Dictionary<PetInfo, int> PetFragDic = new Dictionary<PetInfo, int>();
        /// <summary>
        /// The unlocked assist slots, keyed from 1; an empty slot holds null.
        /// </summary>
        public Dictionary<int, PetInfo> CurrentPetSlot = new Dictionary<int, PetInfo>();

        [SingletonData("Init")]
        public override void InitLocalData()
        {
            foreach (PetData data in LocalData.Instance.AllPetData)
            {
                AllPetList.Add(data.PetID, new PetInfo(data));
            }
        }

        [SingletonData("NewHeroData")]
        public override void InitNewHeroData()
        {
            ClearHeroData();
            RefreshPetSlot();
        }

        /// <summary>
        /// Unlocks slots up to one more than the hero's level-ups, at most the three slots there
        /// are.
        /// </summary>
        public void RefreshPetSlot()
        {
            int count = Math.Min(3, Singleton<UpgradeManager>.Instance.UpgradeLevel + 1);
            for (int i = CurrentPetSlot.Count + 1; i <= count; i++)
            {
                CurrentPetSlot.Add(i, null);
            }
        }

        /// <summary>
        /// The hero gains the pet; one it already has is left as it is.
        /// </summary>
        public void GainPet(int petId)
        {
            PetInfo pet = AllPetList[petId];
            if (!CurrentPetList.Contains(pet))
            {
                pet.CurrentPetState = PetState.Available;
                CurrentPetList.Add(pet);
            }
            SavePetData();
        }

        public void AddPetFrag(int petId, int num)
        {
            PetInfo pet = AllPetList[petId];
            PetFragDic[pet] = (PetFragDic.ContainsKey(pet) ? PetFragDic[pet] : 0) + num;
            SavePetData();
        }

        public void SavePetData(out List<PetSaveData> outSaveList)
        {
            outSaveList = SavePetData();
        }

        public void SavePetSlotData(out List<PetSaveData> outSaveList)
        {
            List<PetSaveData> list = new List<PetSaveData>();
            foreach (KeyValuePair<int, PetInfo> slot in CurrentPetSlot)
            {
                PetSaveData data = new PetSaveData();
                data.SlotId = slot.Key;
                data.PetID = slot.Value == null ? 0 : slot.Value.PetID;
                list.Add(data);
            }
            LocalSaveDataManager.Instance.SaveHeroData("_PetSlotData", list);
            outSaveList = list;
        }

        /// <summary>
        /// Saves every pet the hero has or has fragments of; a pet the hero only has fragments of is
        /// saved with an empty state.
        /// </summary>
        private List<PetSaveData> SavePetData()
        {
            List<PetSaveData> list = new List<PetSaveData>();
            foreach (PetInfo pet in AllPetList.Values)
            {
                if (CurrentPetList.Contains(pet) || PetFragDic.ContainsKey(pet))
                {
                    PetSaveData data = new PetSaveData();
                    data.PetID = pet.PetID;
                    data.PetState = CurrentPetList.Contains(pet) ? pet.CurrentPetState.ToString() : string.Empty;
                    data.FragNum = PetFragDic.ContainsKey(pet) ? PetFragDic[pet] : 0;
                    list.Add(data);
                }
            }
            LocalSaveDataManager.Instance.SaveHeroData("_PetData", list);
            return list;
        }

        [SingletonData("LoadData", new string[] { "IxdeZo.Data.UpgradeManager.Load" })]
        public void LoadPetData()
        {
            ClearHeroData();
            List<PetSaveData> petList = LocalSaveDataManager.Instance.LoadHeroDataList<PetSaveData>("_PetData");
            if (petList != null)
            {
                foreach (PetSaveData data in petList)
                {
                    PetInfo pet = AllPetList[data.PetID];
                    if (data.PetState != string.Empty)
                    {
                        pet.CurrentPetState = (PetState)Enum.Parse(typeof(PetState), data.PetState);
                        CurrentPetList.Add(pet);
                    }
                    if (data.FragNum > 0)
                    {
                        PetFragDic.Add(pet, data.FragNum);
                    }
                }
            }
            List<PetSaveData> slotList = LocalSaveDataManager.Instance.LoadHeroDataList<PetSaveData>("_PetSlotData");
            if (slotList != null)
            {
                foreach (PetSaveData data in slotList)
                {
                    CurrentPetSlot.Add(data.SlotId, data.PetID == 0 ? null : AllPetList[data.PetID]);
                }
            }
            RefreshPetSlot();
        }

        private void ClearHeroData()
        {
            CurrentPetList.Clear();
            PetFragDic.Clear();
            CurrentPetSlot.Clear();
        }
    }
}
