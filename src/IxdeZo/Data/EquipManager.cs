/*
 * Builds and scores equipment for the current hero from config tables. InitLocalData copies these
 * out of LocalData: per-hero equipment and colour-attribute tables, per-colour ratios and melt
 * data, and smithy recipes. SetTableToUseBasedOnCurHero then points EquipList and ColorAttriDic at
 * one hero's tables. Every Create method draws a random template from EquipList, copies it and
 * gives the copy colour attributes. Smithy offers pick a recipe by a cumulative percentage roll,
 * melting rolls once per item for a replacement one colour higher, and GetPoint turns an attribute
 * set into a weighted score. CreateEquipToMake and MeltSomeEquip write their results into
 * User.Me.CurHero and save through it.
 */
namespace IxdeZo.Data
{
    using CodeStage.AntiCheat.ObscuredTypes;
    using FensaVel.UI;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using UnityEngine;
    using XLua;

    /// <summary>
    /// The XLua attributes expose the class to Lua and allow its methods to be replaced at run time
    /// through the DelegateBridge fields below.
    /// </summary>
    [LuaCallCSharp(GenFlag.No), Hotfix(HotfixFlag.Stateless)]
    public class EquipManager : Singleton<EquipManager>
    {
        /// <summary>
        /// The active template table that every Create method searches. It is the same list object
        /// as one of the per-hero lists once SetTableToUseBasedOnCurHero has run, so anything added
        /// to it also lands in that hero's table.
        /// </summary>
        public List<EquipInfo> EquipList;
        /// <summary>
        /// The active colour-attribute table, keyed by quality level as filled in InitColorData,
        /// and switched along with EquipList.
        /// </summary>
        public Dictionary<int, FLAttribute> ColorAttriDic;
        /// <summary>
        /// Per-colour base ratio that GetRandomRatio adds noise to.
        /// </summary>
        public Dictionary<EquipColor, float> ColorAttriRatioDic;
        /// <summary>
        /// Per-colour melt value, copied from the MeltValue column of the colour config.
        /// </summary>
        public Dictionary<EquipColor, int> EquipColorMeltDic;
        /// <summary>
        /// Per-colour chance, as a fraction, that melting an item of that colour yields a new item.
        /// </summary>
        public Dictionary<EquipColor, float> NewEquipChanceDic;
        /// <summary>
        /// Smithy recipes in config order. That order decides which recipe a given roll lands on in
        /// the cumulative selection.
        /// </summary>
        public List<MakeEquipDataInfo> MakeEquipInfoList;
        /// <summary>
        /// Per-hero template lists filled once by InitAllEquip; only SetTableToUseBasedOnCurHero
        /// and GetBaseEquipList hand them out.
        /// </summary>
        private List<EquipInfo> WarriorEquipDic;
        private List<EquipInfo> KnightEquipDic;
        private List<EquipInfo> ArcherEquipDic;
        private List<EquipInfo> MageEquipDic;
        /// <summary>
        /// Per-hero colour-attribute tables keyed by quality level, filled by InitColorData.
        /// </summary>
        private Dictionary<int, FLAttribute> WarriorColorAttriDic;
        private Dictionary<int, FLAttribute> KnightColorAttriDic;
        private Dictionary<int, FLAttribute> ArcherColorAttriDic;
        private Dictionary<int, FLAttribute> MageColorAttriDic;
        /// <summary>
        /// Each method first reads its bridge; when one is set, the method passes its arguments to
        /// it and returns its result, skipping the C# body.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_CreateEquipToMake;
        private static DelegateBridge __Hotfix0_CreateEquipToStore;
        private static DelegateBridge __Hotfix0_CreateEquip;
        private static DelegateBridge __Hotfix1_CreateEquip;
        private static DelegateBridge __Hotfix0_CreateEquipMatchCurHero;
        private static DelegateBridge __Hotfix0_GetClosestLevel;
        private static DelegateBridge __Hotfix0_CreateEquipToMakeByData;
        private static DelegateBridge __Hotfix0_GetRandomRatio;
        private static DelegateBridge __Hotfix0_CreateNewEquipWhenMelt;
        private static DelegateBridge __Hotfix0_TryGetNewEquipWhenMelt;
        private static DelegateBridge __Hotfix0_MeltSomeEquip;
        private static DelegateBridge __Hotfix0_GetTotalMeltValue;
        private static DelegateBridge __Hotfix0_GetPoint;
        private static DelegateBridge __Hotfix1_GetPoint;
        private static DelegateBridge __Hotfix2_GetPoint;
        private static DelegateBridge __Hotfix0_SetTableToUseBasedOnCurHero;
        private static DelegateBridge __Hotfix0_GetBaseEquipList;
        private static DelegateBridge __Hotfix0_InitLocalData;
        private static DelegateBridge __Hotfix0_InitAllEquip;
        private static DelegateBridge __Hotfix0_InitColorData;
        private static DelegateBridge __Hotfix0_InitColorAttriRatio;
        private static DelegateBridge __Hotfix0_InitMakeEquipData;

        /// <summary>
        /// Creates every collection empty. EquipList starts as its own empty list, not a hero
        /// table, so the Create methods have nothing to draw from until SetTableToUseBasedOnCurHero
        /// runs.
        /// </summary>
        public EquipManager()
        {
            {
                this.EquipList = new List<EquipInfo>();
                this.ColorAttriDic = new Dictionary<int, FLAttribute>();
                this.ColorAttriRatioDic = new Dictionary<EquipColor, float>();
                this.EquipColorMeltDic = new Dictionary<EquipColor, int>();
                this.NewEquipChanceDic = new Dictionary<EquipColor, float>();
                this.MakeEquipInfoList = new List<MakeEquipDataInfo>();
                this.WarriorEquipDic = new List<EquipInfo>();
                this.KnightEquipDic = new List<EquipInfo>();
                this.ArcherEquipDic = new List<EquipInfo>();
                this.MageEquipDic = new List<EquipInfo>();
                this.WarriorColorAttriDic = new Dictionary<int, FLAttribute>();
                this.KnightColorAttriDic = new Dictionary<int, FLAttribute>();
                this.ArcherColorAttriDic = new Dictionary<int, FLAttribute>();
                this.MageColorAttriDic = new Dictionary<int, FLAttribute>();
            }
            // The constructor bridge runs after the collections exist, so a replacement can rely
            // on them being non-null.
            if(_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp9(this);
            }
            return;
        }

        /// <summary>
        /// Rolls a smithy recipe for slot posId, stores the resulting item and its melt cost in the
        /// hero's slot tables, and saves.
        /// </summary>
        public MakeEquipInfo CreateEquipToMake(int posId)
        {
            DelegateBridge __gen_delegate = __Hotfix0_CreateEquipToMake;
            if(__gen_delegate != null)
            {
                return __gen_delegate.__Gen_Delegate_Imp90(this, posId);
            }
            MakeEquipInfo info = null;
            // The integer overload excludes its upper bound, so the roll is 1 to 100 inclusive.
            int chance = UnityEngine.Random.Range(1, 0x65);
            using(List<MakeEquipDataInfo>.Enumerator enumerator = this.MakeEquipInfoList.GetEnumerator())
            {
                MakeEquipDataInfo datInfo;
                while(enumerator.MoveNext())
                {
                    datInfo = enumerator.Current;
                    // Each recipe's chance is spent as whole percent, truncated. With chances 0.5,
                    // 0.3 and 0.2, a roll of 65 leaves 15 after the first recipe and -15 after the
                    // second, so the second is chosen.
                    chance -= (int) (datInfo.Chance * 100f);
                    if(chance <= 0)
                    {
                        info = this.CreateEquipToMakeByData(datInfo);
                        // The melt cost is written only when a recipe is chosen, while the item
                        // below is written after the loop.
                        User.Me.CurHero.MakeEquipMeltCost[posId] = datInfo.MeltValueCost;
                        break;
                    }
                }
            }
            // The offer is stored by slot index, overwriting whatever the slot held, and
            // SaveEquipData persists both slot tables.
            User.Me.CurHero.MakeEquipList[posId] = info.EquipToMake;
            User.Me.CurHero.SaveEquipData();
            return info;
        }

        /// <summary>
        /// Uses the same cumulative roll as CreateEquipToMake but leaves the hero's slot tables and
        /// save data untouched. It returns null when no recipe brings the roll to zero or below.
        /// </summary>
        public MakeEquipInfo CreateEquipToStore()
        {
            DelegateBridge __gen_delegate = __Hotfix0_CreateEquipToStore;
            if(__gen_delegate != null)
            {
                return __gen_delegate.__Gen_Delegate_Imp91(this);
            }
            MakeEquipInfo info = null;
            int chance = UnityEngine.Random.Range(1, 0x65);
            using(List<MakeEquipDataInfo>.Enumerator enumerator = this.MakeEquipInfoList.GetEnumerator())
            {
                MakeEquipDataInfo datInfo;
                while(enumerator.MoveNext())
                {
                    datInfo = enumerator.Current;
                    chance -= (int) (datInfo.Chance * 100f);
                    if(chance <= 0)
                    {
                        info = this.CreateEquipToMakeByData(datInfo);
                        break;
                    }
                }
            }
            return info;
        }

        /// <summary>
        /// Draws a random template at the nearest table level and returns a coloured copy.
        /// </summary>
        public EquipInfo CreateEquip(int level, EquipColor color, bool isAllHero = true)
        {
            DelegateBridge __gen_delegate = __Hotfix0_CreateEquip;
            if(__gen_delegate != null)
            {
                return __gen_delegate.__Gen_Delegate_Imp92(this, level, color, isAllHero);
            }
            int finalLevel = this.GetClosestLevel(level);
            List<EquipInfo> equipTable = this.EquipList.FindAll(delegate (EquipInfo equip) {
                // With isAllHero true the non-short-circuit OR keeps every template of that level.
                // With false it keeps only those whose MatchCurHero is set.
                return (equip.QualityLevel == finalLevel) && (equip.MatchCurHero | isAllHero);
            });
            // The index runs from 0 to Count - 1, so every matching template is equally likely.
            int index = UnityEngine.Random.Range(0, equipTable.Count);
            // The copy, not the table entry, receives the colour attributes.
            EquipInfo creatEquip = equipTable[index].GetCopy();
            creatEquip.CreateColorAttribute(color);
            return creatEquip;
        }

        /// <summary>
        /// Same draw as the other overload, narrowed further to templates whose EquipPosition
        /// equals pos.
        /// </summary>
        public EquipInfo CreateEquip(int level, EquipColor color, bool isAllHero, EquipPos pos)
        {
            DelegateBridge __gen_delegate = __Hotfix1_CreateEquip;
            if(__gen_delegate != null)
            {
                return __gen_delegate.__Gen_Delegate_Imp93(this, level, color, isAllHero, pos);
            }
            int finalLevel = this.GetClosestLevel(level);
            List<EquipInfo> equipTable = this.EquipList.FindAll(delegate (EquipInfo equip) {
                return ((equip.QualityLevel == finalLevel) && (equip.MatchCurHero | isAllHero)) && (equip.EquipPosition == pos);
            });
            int index = UnityEngine.Random.Range(0, equipTable.Count);
            EquipInfo creatEquip = equipTable[index].GetCopy();
            creatEquip.CreateColorAttribute(color);
            return creatEquip;
        }

        /// <summary>
        /// Same draw as CreateEquip, always limited to templates that match the current hero.
        /// </summary>
        public EquipInfo CreateEquipMatchCurHero(int level, EquipColor color)
        {
            DelegateBridge __gen_delegate = __Hotfix0_CreateEquipMatchCurHero;
            if(__gen_delegate != null)
            {
                return __gen_delegate.__Gen_Delegate_Imp94(this, level, color);
            }
            int finalLevel = this.GetClosestLevel(level);
            List<EquipInfo> equipTable = this.EquipList.FindAll(delegate (EquipInfo equip) {
                return (equip.QualityLevel == finalLevel) && equip.MatchCurHero;
            });
            int index = UnityEngine.Random.Range(0, equipTable.Count);
            EquipInfo creatEquip = equipTable[index].GetCopy();
            creatEquip.CreateColorAttribute(color);
            return creatEquip;
        }

        /// <summary>
        /// Rounds a level down to a multiple of 5 and clamps it to the range that EquipDisplayData
        /// covers.
        /// </summary>
        public int GetClosestLevel(int level)
        {
            DelegateBridge __gen_delegate = __Hotfix0_GetClosestLevel;
            if(__gen_delegate != null)
            {
                return __gen_delegate.__Gen_Delegate_Imp95(this, level);
            }
            // Integer division drops the remainder: 17 becomes 15 and 4 becomes 0.
            int closestLevel = (level / 5) * 5;
            // Levels 0 to 4, and negatives, give 0 here and return 1, not 5.
            if(closestLevel <= 0)
            {
                return 1;
            }
            // With 10 display entries, level 60 gives 12, which is at least 10, so the result is
            // (10 - 1) * 5 = 45. Level 49 gives 9 and returns 45 through this branch as well.
            if((level / 5) >= LocalData.Instance.EquipDisplayData.Count)
            {
                return ((LocalData.Instance.EquipDisplayData.Count - 1) * 5);
            }
            return closestLevel;
        }

        /// <summary>
        /// Turns a chosen recipe into an offer. The item comes from CreateEquipMatchCurHero at the
        /// recipe's FinalLevel and colour, and the recipe's melt cost and diamond price go with it.
        /// </summary>
        private MakeEquipInfo CreateEquipToMakeByData(MakeEquipDataInfo dataInfo)
        {
            DelegateBridge __gen_delegate = __Hotfix0_CreateEquipToMakeByData;
            if(__gen_delegate != null)
            {
                return __gen_delegate.__Gen_Delegate_Imp96(this, dataInfo);
            }
            EquipInfo destinationEquip = this.CreateEquipMatchCurHero(dataInfo.FinalLevel, dataInfo.MakeColor);
            return new MakeEquipInfo(destinationEquip, dataInfo.MeltValueCost, dataInfo.DiamondPrice);
        }

        /// <summary>
        /// Returns the colour's configured ratio with up to 0.05 of noise either way. A ratio of
        /// 1.2 yields a value from 1.15 to 1.25. It throws if the colour was never loaded.
        /// </summary>
        public float GetRandomRatio(EquipColor color)
        {
            DelegateBridge __gen_delegate = __Hotfix0_GetRandomRatio;
            if(__gen_delegate != null)
            {
                return __gen_delegate.__Gen_Delegate_Imp97(this, color);
            }
            float randValue = UnityEngine.Random.Range((float) -0.05f, (float) 0.05f);
            return (this.ColorAttriRatioDic[color] + randValue);
        }

        /// <summary>
        /// Builds the reward for a successful melt. The template is drawn from EquipList at the
        /// melted item's exact QualityLevel, without GetClosestLevel and without the hero filter.
        /// </summary>
        private EquipInfo CreateNewEquipWhenMelt(EquipInfo baseEquip)
        {
            DelegateBridge __gen_delegate = __Hotfix0_CreateNewEquipWhenMelt;
            if(__gen_delegate != null)
            {
                return __gen_delegate.__Gen_Delegate_Imp98(this, baseEquip);
            }
            List<EquipInfo> equipTable = this.EquipList.FindAll(delegate (EquipInfo equip) {
                return equip.QualityLevel == baseEquip.QualityLevel;
            });
            int index = UnityEngine.Random.Range(0, equipTable.Count);
            EquipInfo creatEquip = equipTable[index].GetCopy();
            // The reward is one colour step above the melted item by enum value; a Gold item
            // yields Gold again.
            EquipColor color = (baseEquip.EquipColor == EquipColor.Gold) ? baseEquip.EquipColor : (baseEquip.EquipColor + 1);
            creatEquip.CreateColorAttribute(color);
            return creatEquip;
        }

        /// <summary>
        /// Returns a new item or null, depending on one roll against the colour's configured
        /// chance.
        /// </summary>
        private EquipInfo TryGetNewEquipWhenMelt(EquipInfo baseEquip)
        {
            EquipInfo info;
            DelegateBridge __gen_delegate = __Hotfix0_TryGetNewEquipWhenMelt;
            if(__gen_delegate != null)
            {
                return __gen_delegate.__Gen_Delegate_Imp98(this, baseEquip);
            }
            info = null;
            // A colour missing from NewEquipChanceDic makes the indexer throw.
            float tmpValue = this.NewEquipChanceDic[baseEquip.EquipColor];
            int chance = UnityEngine.Random.Range(1, 0x65);
            // The comparison includes the threshold. A chance of 0.3 gives a threshold of 30, so
            // rolls 1 to 30 succeed, and a chance of 0 never succeeds.
            if(chance <= (int) (tmpValue * 100f))
            {
                info = this.CreateNewEquipWhenMelt(baseEquip);
            }
            return info;
        }

        /// <summary>
        /// Melts each listed item and returns only the new items the melting produced.
        /// </summary>
        public List<EquipInfo> MeltSomeEquip(List<EquipInfo> baseEquipList)
        {
            DelegateBridge __gen_delegate = __Hotfix0_MeltSomeEquip;
            if(__gen_delegate != null)
            {
                return __gen_delegate.__Gen_Delegate_Imp99(this, baseEquipList);
            }
            List<EquipInfo> creatEquipList = new List<EquipInfo>();
            using(List<EquipInfo>.Enumerator enumerator = baseEquipList.GetEnumerator())
            {
                while(enumerator.MoveNext())
                {
                    EquipInfo baseEquip = enumerator.Current;
                    // Melten runs on every item before its roll, so a listed item is melted
                    // whether or not it pays out.
                    baseEquip.Melten();
                    EquipInfo creaEbquip = this.TryGetNewEquipWhenMelt(baseEquip);
                    if(creaEbquip != null)
                    {
                        creatEquipList.Add(creaEbquip);
                        // Each reward is force-added to the bag as it is made. The false argument
                        // is passed through unchanged.
                        User.Me.CurHero.ForceAddEquipToBag(creaEbquip, RewardSourceType.Melten, false);
                    }
                }
            }
            // One save and one event follow the whole batch. The event reports the number of items
            // melted, not the number created.
            User.Me.CurHero.SaveEquipData();
            Singleton<MessageManager>.Instance.CastEvent("Data", "Melt_EquipNum", MMUIHelper.Hash(new object[] { "newValue", baseEquipList.Count }));
            return creatEquipList;
        }

        /// <summary>
        /// Adds up MeltValue over the list; an empty list gives 0.
        /// </summary>
        public int GetTotalMeltValue(List<EquipInfo> baseEquipList)
        {
            DelegateBridge __gen_delegate = __Hotfix0_GetTotalMeltValue;
            if(__gen_delegate != null)
            {
                return __gen_delegate.__Gen_Delegate_Imp56(this, baseEquipList);
            }
            int totalMelt = 0;
            using(List<EquipInfo>.Enumerator enumerator = baseEquipList.GetEnumerator())
            {
                while(enumerator.MoveNext())
                {
                    EquipInfo baseEquip = enumerator.Current;
                    totalMelt += baseEquip.MeltValue;
                }
            }
            return totalMelt;
        }

        /// <summary>
        /// Scores an item by its FinalAttribute through the SLAttribute overload.
        /// </summary>
        public int GetPoint(EquipInfo equip)
        {
            DelegateBridge __gen_delegate = __Hotfix0_GetPoint;
            if(__gen_delegate != null)
            {
                return __gen_delegate.__Gen_Delegate_Imp56(this, equip);
            }
            return this.GetPoint(equip.FinalAttribute);
        }

        /// <summary>
        /// Scores a refine by its final attribute for the current hero's type, so the same refine
        /// can score differently on another hero.
        /// </summary>
        public int GetPoint(RefineInfo refine)
        {
            DelegateBridge __gen_delegate = __Hotfix1_GetPoint;
            if(__gen_delegate != null)
            {
                return __gen_delegate.__Gen_Delegate_Imp56(this, refine);
            }
            return this.GetPoint(refine.GetCurFinalRefineAttri(User.Me.CurHero.HeroType));
        }

        /// <summary>
        /// Multiplies each stat by its weight from CommonData.AttriPointDic, sums the products as a
        /// float and truncates. HP 100 at weight 0.5 plus PhyAttack 20 at weight 2 scores 90. A
        /// weight key missing from the dictionary makes the indexer throw.
        /// </summary>
        public int GetPoint(SLAttribute finalAttri)
        {
            DelegateBridge __gen_delegate = __Hotfix2_GetPoint;
            if(__gen_delegate != null)
            {
                return __gen_delegate.__Gen_Delegate_Imp100(this, finalAttri);
            }
            Dictionary<SLAttri, ObscuredFloat> pointDic = Singleton<CommonData>.Instance.AttriPointDic;
            float point = 0f;
            point += ((float) finalAttri.HP) * pointDic[SLAttri.HP];
            point += ((float) finalAttri.PhyAttack) * pointDic[SLAttri.PhyAttack];
            point += ((float) finalAttri.MagAttack) * pointDic[SLAttri.MagAttack];
            point += ((float) finalAttri.Critical) * pointDic[SLAttri.Critical];
            point += ((float) finalAttri.Armour) * pointDic[SLAttri.Armour];
            point += ((float) finalAttri.MagicRes) * pointDic[SLAttri.MagicRes];
            point += ((float) finalAttri.Dodge) * pointDic[SLAttri.Dodge];
            point += ((float) finalAttri.Hit) * pointDic[SLAttri.Hit];
            point += ((float) finalAttri.Tenacity) * pointDic[SLAttri.Tenacity];
            point += ((float) finalAttri.Arp) * pointDic[SLAttri.Arp];
            point += ((float) finalAttri.Mgp) * pointDic[SLAttri.Mgp];
            return (int) point;
        }

        /// <summary>
        /// Makes one hero's tables the active ones by assigning references, not by copying. A
        /// HeroType without a case leaves the previous tables in place.
        /// </summary>
        public void SetTableToUseBasedOnCurHero(HeroType type)
        {
            DelegateBridge __gen_delegate = __Hotfix0_SetTableToUseBasedOnCurHero;
            if(__gen_delegate != null)
            {
                __gen_delegate.__Gen_Delegate_Imp44(this, type);
                return;
            }
            switch(type)
            {
                case HeroType.Warrior:
                    this.EquipList = this.WarriorEquipDic;
                    this.ColorAttriDic = this.WarriorColorAttriDic;
                    return;

                case HeroType.Knight:
                    this.EquipList = this.KnightEquipDic;
                    this.ColorAttriDic = this.KnightColorAttriDic;
                    return;

                case HeroType.Archer:
                    this.EquipList = this.ArcherEquipDic;
                    this.ColorAttriDic = this.ArcherColorAttriDic;
                    return;

                case HeroType.Mage:
                    this.EquipList = this.MageEquipDic;
                    this.ColorAttriDic = this.MageColorAttriDic;
                    return;
            }
        }

        /// <summary>
        /// Returns the hero's template list itself, not a copy, or null for a type without a case.
        /// </summary>
        public List<EquipInfo> GetBaseEquipList(HeroType type)
        {
            DelegateBridge __gen_delegate = __Hotfix0_GetBaseEquipList;
            if(__gen_delegate != null)
            {
                return __gen_delegate.__Gen_Delegate_Imp101(this, type);
            }
            switch(type)
            {
                case HeroType.Warrior:
                    return this.WarriorEquipDic;

                case HeroType.Knight:
                    return this.KnightEquipDic;

                case HeroType.Archer:
                    return this.ArcherEquipDic;

                case HeroType.Mage:
                    return this.MageEquipDic;
            }
            return null;
        }

        /// <summary>
        /// Loads all config tables into the collections. The lists are appended to and the
        /// dictionaries use Add, so running it a second time on the same instance throws at the
        /// first repeated key.
        /// </summary>
        [SingletonData("Init", new string[0])]
        public override void InitLocalData()
        {
            DelegateBridge __gen_delegate = __Hotfix0_InitLocalData;
            if(__gen_delegate != null)
            {
                __gen_delegate.__Gen_Delegate_Imp9(this);
                return;
            }
            this.InitAllEquip();
            this.InitColorData();
            this.InitColorAttriRatio();
            this.InitMakeEquipData();
        }

        /// <summary>
        /// A new hero gets the smithy's three offers.
        /// </summary>
        [SingletonData("NewHeroData")]
        public override void InitNewHeroData()
        {
            // Slots are numbered 1 to 3, the same posId keys CreateEquipToMake writes into
            // MakeEquipList and MakeEquipMeltCost. Each call saves on its own.
            for (int posId = 1; posId <= 3; posId++)
            {
                this.CreateEquipToMake(posId);
            }
        }

        /// <summary>
        /// Wraps each config row in an EquipInfo and appends it to the matching hero list, in
        /// config order.
        /// </summary>
        private void InitAllEquip()
        {
            DelegateBridge __gen_delegate = __Hotfix0_InitAllEquip;
            if(__gen_delegate != null)
            {
                __gen_delegate.__Gen_Delegate_Imp9(this);
                return;
            }
            LocalData.Instance.WarriorEquipDataList.ForEach(delegate (EquipData eData) {
                this.WarriorEquipDic.Add(new EquipInfo(eData));
            });
            LocalData.Instance.KnightEquipDataList.ForEach(delegate (EquipData eData) {
                this.KnightEquipDic.Add(new EquipInfo(eData));
            });
            LocalData.Instance.ArcherEquipDataList.ForEach(delegate (EquipData eData) {
                this.ArcherEquipDic.Add(new EquipInfo(eData));
            });
            LocalData.Instance.MageEquipDataList.ForEach(delegate (EquipData eData) {
                this.MageEquipDic.Add(new EquipInfo(eData));
            });
        }

        /// <summary>
        /// Keys each hero's colour-attribute table by QualityLevel; two rows with the same level
        /// make Add throw.
        /// </summary>
        private void InitColorData()
        {
            DelegateBridge __gen_delegate = __Hotfix0_InitColorData;
            if(__gen_delegate != null)
            {
                __gen_delegate.__Gen_Delegate_Imp9(this);
                return;
            }
            LocalData.Instance.WarriorColorData.ForEach(delegate (ColorAttriData clData) {
                this.WarriorColorAttriDic.Add(clData.QualityLevel, new FLAttribute(clData));
            });
            LocalData.Instance.KnightColorData.ForEach(delegate (ColorAttriData clData) {
                this.KnightColorAttriDic.Add(clData.QualityLevel, new FLAttribute(clData));
            });
            LocalData.Instance.ArcherColorData.ForEach(delegate (ColorAttriData clData) {
                this.ArcherColorAttriDic.Add(clData.QualityLevel, new FLAttribute(clData));
            });
            LocalData.Instance.MageColorData.ForEach(delegate (ColorAttriData clData) {
                this.MageColorAttriDic.Add(clData.QualityLevel, new FLAttribute(clData));
            });
        }

        /// <summary>
        /// Fills the three per-colour dictionaries from one config row per colour.
        /// </summary>
        private void InitColorAttriRatio()
        {
            DelegateBridge __gen_delegate = __Hotfix0_InitColorAttriRatio;
            if(__gen_delegate != null)
            {
                __gen_delegate.__Gen_Delegate_Imp9(this);
                return;
            }
            using(List<ColorRelateData>.Enumerator enumerator = LocalData.Instance.ColorRelateDataList.GetEnumerator())
            {
                while(enumerator.MoveNext())
                {
                    ColorRelateData data = enumerator.Current;
                    // Enum.Parse is case-sensitive here and throws on a name that isn't an
                    // EquipColor member. A repeated colour makes the Add calls throw.
                    EquipColor color = (EquipColor) Enum.Parse(typeof(EquipColor), data.ColorType);
                    this.ColorAttriRatioDic.Add(color, data.RatioValue);
                    this.EquipColorMeltDic.Add(color, data.MeltValue);
                    this.NewEquipChanceDic.Add(color, data.NewEquipChance);
                }
            }
        }

        /// <summary>
        /// Appends one recipe per config row, keeping config order, which the cumulative roll
        /// depends on. The colour name is parsed the same way as in InitColorAttriRatio.
        /// </summary>
        public void InitMakeEquipData()
        {
            DelegateBridge __gen_delegate = __Hotfix0_InitMakeEquipData;
            if(__gen_delegate != null)
            {
                __gen_delegate.__Gen_Delegate_Imp9(this);
                return;
            }
            using(List<MakeEquipData>.Enumerator enumerator = LocalData.Instance.MakeEquipDataList.GetEnumerator())
            {
                while(enumerator.MoveNext())
                {
                    MakeEquipData data = enumerator.Current;
                    EquipColor color = (EquipColor) Enum.Parse(typeof(EquipColor), data.Color);
                    MakeEquipDataInfo info = new MakeEquipDataInfo(data.ID, data.MeltValue, color, data.ExtraLevel, data.Chance, data.DiamondPrice);
                    this.MakeEquipInfoList.Add(info);
                }
            }
        }
    }
}
