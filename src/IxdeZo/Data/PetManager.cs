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
        /// <summary>Each pet's life and attack gained by one rank, keyed by pet ID.</summary>
        public Dictionary<int, float> PetRankLife = new Dictionary<int, float>();
        public Dictionary<int, float> PetRankAttack = new Dictionary<int, float>();

        /// <summary>The item that pets eat to rise in level and skill.</summary>
        public const int FeedItemId = 30;
        /// <summary>The item that a rebirth takes.</summary>
        public const int RebornItemId = 45;
        /// <summary>The refine pill, which refines and washes a pet's attributes, and the pills a wash takes.</summary>
        public const int RefinePillId = 70;
        public const int WashPillNum = 2;

        [SingletonData("Init")]
        public override void InitLocalData()
        {
            foreach (PetData data in LocalData.Instance.AllPetData)
            {
                AllPetList.Add(data.PetID, new PetInfo(data));
            }
            foreach (PetRankUpData data in LocalData.Instance.PetRankUpList)
            {
                PetRankLife.Add(data.Id, data.Life);
                PetRankAttack.Add(data.Id, data.Attack);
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

        /// <summary>The fragments of that pet that the hero has.</summary>
        public int GetPetFragNum(int petId)
        {
            return PetFragDic[AllPetList[petId]];
        }

        public void AddPetFrag(int petId, int num)
        {
            PetFragDic[AllPetList[petId]] += num;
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
        /// saved with an empty state. The pets' power is counted ("TotalPower").
        /// </summary>
        private List<PetSaveData> SavePetData()
        {
            List<PetSaveData> list = new List<PetSaveData>();
            foreach (PetInfo pet in AllPetList.Values)
            {
                if (CurrentPetList.Contains(pet) || PetFragDic[pet] > 0)
                {
                    PetSaveData data = new PetSaveData();
                    data.PetID = pet.PetID;
                    data.PetState = CurrentPetList.Contains(pet) ? pet.CurrentPetState.ToString() : string.Empty;
                    data.FragNum = PetFragDic[pet];
                    data.CurLevel = pet.CurrentLevel;
                    data.CurStar = pet.CurrentStar;
                    data.Rank = pet.PetRank;
                    data.ColorType = (int)pet.ColorType;
                    data.SkillLevel = pet.PetSkillList[0].CurLevel;
                    data.AttriQuality = Array.ConvertAll(pet.AttriQuality, t => (int)t);
                    data.AttriLevel = pet.AttriLevel;
                    list.Add(data);
                }
            }
            LocalSaveDataManager.Instance.SaveHeroData("_PetData", list);
            MessageManager.Instance.CastEvent("TotalPower", "Pet");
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
                    PetFragDic[pet] = data.FragNum;
                    pet.CurrentLevel = data.CurLevel;
                    pet.CurrentStar = data.CurStar;
                    pet.PetRank = data.Rank;
                    pet.ColorType = (PetColorType)data.ColorType;
                    pet.PetSkillList[0].CurLevel = data.SkillLevel;
                    if (data.AttriQuality != null)
                    {
                        pet.AttriQuality = Array.ConvertAll(data.AttriQuality, t => (AttriQualityType)t);
                        pet.AttriLevel = data.AttriLevel;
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

        /// <summary>
        /// Starts the hero's pets anew: none owned, no fragments, every pet at its first level and
        /// star, its attribute slots of quality C. The hero's pet list is this manager's CurrentPetList.
        /// </summary>
        private void ClearHeroData()
        {
            CurrentPetList = User.Me.CurHero.MyPetInfoList;
            CurrentPetList.Clear();
            PetFragDic.Clear();
            CurrentPetSlot.Clear();
            foreach (PetInfo pet in AllPetList.Values)
            {
                PetFragDic.Add(pet, 0);
                pet.CurrentPetState = PetState.Lock;
                pet.CurrentLevel = 1;
                pet.CurrentStar = 0;
                pet.PetRank = 0;
                pet.PetSkillList[0].CurLevel = 1;
                pet.AttriQuality = new AttriQualityType[] { AttriQualityType.C, AttriQualityType.C, AttriQualityType.C, AttriQualityType.C, AttriQualityType.C, AttriQualityType.C };
                pet.AttriLevel = new int[6];
                pet.WashAttriQuality = null;
            }
        }

        /// <summary>
        /// Summons a pet the hero does not have from the fragments its first star takes; false,
        /// with a message, when the fragments are too few.
        /// </summary>
        public bool GeneratePet(PetInfo pet)
        {
            if (PetFragDic[pet] < pet.NextStarUnlockNum)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_307"));
                return false;
            }
            PetFragDic[pet] -= pet.NextStarUnlockNum;
            pet.CurrentStar = 1;
            GainPet(pet.PetID);
            MessageManager.Instance.CastEvent("Data", "GeneratePet");
            return true;
        }

        /// <summary>
        /// Puts the pet of the slot back among the available pets and empties the slot.
        /// </summary>
        public void BackPet(int slotId)
        {
            CurrentPetSlot[slotId].CurrentPetState = PetState.Available;
            CurrentPetSlot[slotId] = null;
            SavePetData();
            SavePetSlotData(out _);
            MessageManager.Instance.CastEvent("Data", "BackPet");
        }

        /// <summary>
        /// Raises the pet's rank with the fragments it takes; a message when it is at its highest
        /// rank or the fragments are too few. Casts "PetRankUp".
        /// </summary>
        public void PetRankUp(PetInfo pet)
        {
            if (pet.IsMaxRank)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_213"));
                return;
            }
            if (PetFragDic[pet] < pet.NextRankUpNum)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_307"));
                return;
            }
            PetFragDic[pet] -= pet.NextRankUpNum;
            pet.PetRank++;
            SavePetData();
            MessageManager.Instance.CastEvent("Data", "PetRankUp");
        }

        /// <summary>
        /// Raises the pet's skill a level with the pet food that its level takes, while the skill
        /// has a next level and the hero holds the food. Casts "PetSkillUp" with the skill before
        /// and after.
        /// </summary>
        public void PetSkillUp(PetInfo pet)
        {
            if (!pet.IsPetSkillAvailable)
            {
                return;
            }
            PetSkillInfo skill = pet.PetSkillList[0];
            PetSkillInfo old = skill.GetCopy();
            ItemManager.Instance.UseItem(FeedItemId, LocalData.Instance.PetSkillUpList.Find(t => t.CurLevel == skill.CurLevel).NeedNum);
            skill.CurLevel++;
            SavePetData();
            MessageManager.Instance.CastEvent("Data", old, skill.GetCopy(), "PetSkillUp");
        }

        /// <summary>
        /// Feeds the pet the food of its level (PetLevelUpList): one level ("PetLevelUpOne"), or
        /// as many as the food gives ("PetLevelUp"), casting "PetUpOneLevel" for each level. A pet
        /// at the table's last level or a short purse is refused with a message, as the rank-up's.
        /// </summary>
        public void PetLevelUp(PetInfo pet, bool once)
        {
            if (LocalData.Instance.PetLevelUpList.Find(t => t.CurLevel == pet.CurrentLevel) == null)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_213"));
                return;
            }
            if (!pet.IsPetLevelAvailable)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_307"));
                return;
            }
            do
            {
                ItemManager.Instance.UseItem(FeedItemId, LocalData.Instance.PetLevelUpList.Find(t => t.CurLevel == pet.CurrentLevel).NeedNum);
                pet.CurrentLevel++;
                MessageManager.Instance.CastEvent("Data", "PetUpOneLevel");
            } while (!once && pet.IsPetLevelAvailable);
            SavePetData();
            MessageManager.Instance.CastEvent("Data", once ? "PetLevelUpOne" : "PetLevelUp");
        }

        /// <summary>
        /// False, with the unlock stage's message, while the module's tab is locked.
        /// </summary>
        private bool IsModuleUnlocked(FensaVel.Guider.ModuleEnum module)
        {
            if (FensaVel.Guider.GuiderManager.Instance.UnlockedModuleList.Contains(module))
            {
                return true;
            }
            MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_454", FensaVel.Guider.GuiderManager.Instance.AllModuleUnlockData[module].UnlockStage.ToString()));
            return false;
        }

        /// <summary>
        /// Refines the attribute slot (1-6) with the refine pills of its level (PetAttriRefineList):
        /// its level rises by the refine's multiple (1 or 2), up to the pet's RefineMaxLevel. A
        /// locked tab, a slot at its highest level or a short purse is refused with a message and
        /// gives null. Casts "RefinePetAttribute".
        /// </summary>
        public PetAttributeResult RefinePetAttribute(PetInfo pet, int slotId, out int multiple)
        {
            multiple = 0;
            if (!IsModuleUnlocked(FensaVel.Guider.ModuleEnum.PetRefine))
            {
                return null;
            }
            PetUpData row = LocalData.Instance.PetAttriRefineList.Find(t => t.CurLevel == pet.AttriLevel[slotId - 1]);
            if (row == null || pet.AttriLevel[slotId - 1] >= pet.RefineMaxLevel)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_213"));
                return null;
            }
            if (ItemManager.Instance.GetItemNumById(RefinePillId) < row.NeedNum)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_307"));
                return null;
            }
            ItemManager.Instance.UseItem(RefinePillId, row.NeedNum);
            multiple = UnityEngine.Random.Range(1, 3);
            int level = pet.AttriLevel[slotId - 1];
            pet.AttriLevel[slotId - 1] = Math.Min(pet.RefineMaxLevel, level + multiple);
            PetAttributeResult result = new PetAttributeResult { SlotID = slotId, IsLevelUp = pet.AttriLevel[slotId - 1] > level, RefineNum = row.NeedNum };
            SavePetData();
            MessageManager.Instance.CastEvent("Data", "RefinePetAttribute");
            return result;
        }

        /// <summary>
        /// Draws a new quality for each attribute slot for WashPillNum refine pills; "SelectAttri"
        /// keeps them. A locked tab or a short purse is refused with a message. Casts
        /// "WashPetAttribute".
        /// </summary>
        public void WashPetAttribute(PetInfo pet)
        {
            if (!IsModuleUnlocked(FensaVel.Guider.ModuleEnum.PetWash))
            {
                return;
            }
            if (ItemManager.Instance.GetItemNumById(RefinePillId) < WashPillNum)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_307"));
                return;
            }
            ItemManager.Instance.UseItem(RefinePillId, WashPillNum);
            pet.WashAttriQuality = new AttriQualityType[pet.AttriQuality.Length];
            for (int i = 0; i < pet.WashAttriQuality.Length; i++)
            {
                pet.WashAttriQuality[i] = (AttriQualityType)UnityEngine.Random.Range(0, 4);
            }
            MessageManager.Instance.CastEvent("Data", "WashPetAttribute");
        }

        /// <summary>
        /// Keeps the qualities that the last wash drew in place of the pet's; casts "SelectAttri".
        /// </summary>
        public void SelectAttri(PetInfo pet)
        {
            if (pet.WashAttriQuality == null)
            {
                return;
            }
            pet.AttriQuality = pet.WashAttriQuality;
            pet.WashAttriQuality = null;
            SavePetData();
            MessageManager.Instance.CastEvent("Data", "SelectAttri");
        }

        /// <summary>
        /// A rebirth (its item already spent): the pet goes back to its first level, and the food
        /// that its levels took is given back. Casts "RebornPet".
        /// </summary>
        public void RebornPetByItem(PetInfo pet)
        {
            int food = 0;
            foreach (PetUpData row in LocalData.Instance.PetLevelUpList)
            {
                if (row.CurLevel < pet.CurrentLevel)
                {
                    food += row.NeedNum;
                }
            }
            pet.CurrentLevel = 1;
            SavePetData();
            if (food > 0)
            {
                User.Me.CurHero.AddNewItem(ItemManager.Instance.AllItemDic[FeedItemId], food, RewardSourceType.Other);
            }
            MessageManager.Instance.CastEvent("Data", "RebornPet");
        }
    }
}
