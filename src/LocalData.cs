/*
 * Keeps the game's configuration tables in memory as one shared object. Every table is a public
 * List field created empty by its initializer, so code that reads a table before anything fills it
 * gets an empty list rather than null. The class has no loading, lookup or validation logic of its
 * own; other code must fill these fields and search them. Several tables have an English and a
 * Russian copy, each pair behind a read-only property that picks a copy from LocalizationHelper's
 * current language on every read and falls back to English for any other language. Everything is
 * public and mutable, so any code that can reach the instance can add to, clear or replace a
 * table.
 */
using System.Collections.Generic;

/// <summary>
/// Derives from MonoSingleton with itself as the type argument, so single-instance access is
/// whatever that base provides. The class adds no constructor and no Unity callbacks; its only
/// setup is the field initializers below.
/// </summary>
public class LocalData : MonoSingleton<LocalData>
{
    /// <summary>
    /// Talent definitions and their power values are kept in two separate lists. Nothing here ties
    /// an entry in one to an entry in the other, so any matching between them is up to the code
    /// that reads both.
    /// </summary>
    public List<IxdeZo.Data.GeniusData> GeniusDataList = new List<IxdeZo.Data.GeniusData>();
    public List<IxdeZo.Data.GeniusPowerData> GeniusPowerList = new List<IxdeZo.Data.GeniusPowerData>();
    /// <summary>
    /// These four lists share the RandomObject element type, so the compiler cannot tell them
    /// apart. Adding rows to PhysicalSR that belong in PhysicalFirstList, for example, still
    /// compiles, and the mistake shows only in whatever code reads the wrong list.
    /// </summary>
    public List<RandomObject> PhysicalFirstList = new List<RandomObject>();
    public List<RandomObject> MagicFirstList = new List<RandomObject>();
    public List<RandomObject> PhysicalSR = new List<RandomObject>();
    public List<RandomObject> MagicSR = new List<RandomObject>();
    /// <summary>
    /// Equipment, refine and color tables each get one list per name (Warrior, Knight, Archer,
    /// Mage) rather than one list with a column for it. A caller must pick the list that matches
    /// the case it is handling, and a fifth variant needs a new field in each of these three
    /// groups.
    /// </summary>
    public List<IxdeZo.Data.EquipData> WarriorEquipDataList = new List<IxdeZo.Data.EquipData>();
    public List<IxdeZo.Data.EquipData> KnightEquipDataList = new List<IxdeZo.Data.EquipData>();
    public List<IxdeZo.Data.EquipData> ArcherEquipDataList = new List<IxdeZo.Data.EquipData>();
    public List<IxdeZo.Data.EquipData> MageEquipDataList = new List<IxdeZo.Data.EquipData>();
    public List<IxdeZo.Data.RefineAttriData> WarriorRefineData = new List<IxdeZo.Data.RefineAttriData>();
    public List<IxdeZo.Data.RefineAttriData> KnightRefineData = new List<IxdeZo.Data.RefineAttriData>();
    public List<IxdeZo.Data.RefineAttriData> ArcherRefineData = new List<IxdeZo.Data.RefineAttriData>();
    public List<IxdeZo.Data.RefineAttriData> MageRefineData = new List<IxdeZo.Data.RefineAttriData>();
    public List<IxdeZo.Data.ColorAttriData> WarriorColorData = new List<IxdeZo.Data.ColorAttriData>();
    public List<IxdeZo.Data.ColorAttriData> KnightColorData = new List<IxdeZo.Data.ColorAttriData>();
    public List<IxdeZo.Data.ColorAttriData> ArcherColorData = new List<IxdeZo.Data.ColorAttriData>();
    public List<IxdeZo.Data.ColorAttriData> MageColorData = new List<IxdeZo.Data.ColorAttriData>();
    /// <summary>
    /// Unlike the groups of four above, display-level rows are held in one list with no per-variant
    /// split.
    /// </summary>
    public List<IxdeZo.Data.EquipDisplayLevel> EquipDisplayData = new List<IxdeZo.Data.EquipDisplayLevel>();

    public List<IxdeZo.Data.HeroData> HeroDataList = new List<IxdeZo.Data.HeroData>();

    public List<IxdeZo.Data.SkillData> SkillDataList = new List<IxdeZo.Data.SkillData>();
    public List<IxdeZo.Data.LevelUpHonourData> SkillLevelUpList = new List<IxdeZo.Data.LevelUpHonourData>();

    /// <summary>
    /// Not every table uses a type from the IxdeZo.Data namespace. This one and the guider tables
    /// further down use FensaVel types, and a few others use IxdeZo.UI or IxdeZo types, so code
    /// filling this class must reference all of those namespaces.
    /// </summary>
    public List<FensaVel.UI.UIWindowData> UIWindowDataList = new List<FensaVel.UI.UIWindowData>();
    public List<IxdeZo.Data.AttriConvertData> AttriCovertDataList = new List<IxdeZo.Data.AttriConvertData>();

    public List<IxdeZo.Data.ArtifactData> ArtifactDataList = new List<IxdeZo.Data.ArtifactData>();
    public List<IxdeZo.Data.RefineGoldCostData> RefineGoldCostDataList = new List<IxdeZo.Data.RefineGoldCostData>();
    public List<IxdeZo.Data.RefineRankUpCostData> RefineRankUpCostDataList = new List<IxdeZo.Data.RefineRankUpCostData>();

    public List<IxdeZo.Data.ItemData> ItemDataList = new List<IxdeZo.Data.ItemData>();
    public List<IxdeZo.Data.ChooseRewardItemData> ChooseItemRewrdList = new List<IxdeZo.Data.ChooseRewardItemData>();

    public List<IxdeZo.Data.ColorRelateData> ColorRelateDataList = new List<IxdeZo.Data.ColorRelateData>();
    public List<IxdeZo.Data.AttriPointData> AttriPointDataList = new List<IxdeZo.Data.AttriPointData>();
    public List<IxdeZo.Data.MakeEquipData> MakeEquipDataList = new List<IxdeZo.Data.MakeEquipData>();

    /// <summary>
    /// Read-only view over the two language copies declared below. It has no setter, so code that
    /// fills monster data must write MonsterDataList_en or MonsterDataList_ru directly. Code that
    /// reads it gets the copy for whatever language is current at the moment of the read.
    /// </summary>
    public List<IxdeZo.Data.MonsterData> MonsterDataList
    {
        get
        {
            // CurLanguage is read on every access and not cached. A caller that stores the
            // returned list keeps pointing at the old language's copy after the language changes,
            // so it must read the property again to follow a switch.
            switch (IxdeZo.LocalizationHelper.Instance.CurLanguage)
            {
                case IxdeZo.Language.English:
                    return MonsterDataList_en;
                case IxdeZo.Language.Russian:
                    return MonsterDataList_ru;
                // Any language other than English or Russian gets the English copy. Adding a
                // language therefore means adding a case here and in every other
                // language-switching property in this class; otherwise that language quietly shows
                // English rows.
                default:
                    return MonsterDataList_en;
            }
        }
    }
    /// <summary>
    /// Backing lists for MonsterDataList. Both start empty and are separate List objects. If only
    /// the English copy has been filled while Russian is selected, the property returns the empty
    /// Russian list, not the filled English one.
    /// </summary>
    public List<IxdeZo.Data.MonsterData> MonsterDataList_en = new List<IxdeZo.Data.MonsterData>();
    public List<IxdeZo.Data.MonsterData> MonsterDataList_ru = new List<IxdeZo.Data.MonsterData>();
    /// <summary>
    /// The monster skill, stage and monster attribute tables have no language split, so their
    /// contents stay the same whichever language is active. Only MonsterDataList above changes with
    /// language.
    /// </summary>
    public List<IxdeZo.Data.MonsterSkillData> MonsterSkillDataList = new List<IxdeZo.Data.MonsterSkillData>();
    public List<IxdeZo.Data.StageData> StageDataList = new List<IxdeZo.Data.StageData>();
    public List<IxdeZo.Data.MonsterAttriData> MonsterAttriList = new List<IxdeZo.Data.MonsterAttriData>();

    public List<IxdeZo.Data.HeroLevelUpData> LevelUpDataList = new List<IxdeZo.Data.HeroLevelUpData>();

    public List<IxdeZo.Data.GeniusUpgradeData> GeniusUpgradeDataList = new List<IxdeZo.Data.GeniusUpgradeData>();

    public List<IxdeZo.Data.EnlargeBagData> EnlargeBagDataList = new List<IxdeZo.Data.EnlargeBagData>();

//DUNGEON
    public List<IxdeZo.Data.DungeonData> DungeonDataList = new List<IxdeZo.Data.DungeonData>();
    public List<IxdeZo.Data.RandomNameData> RandomNameDataList = new List<IxdeZo.Data.RandomNameData>();
    public List<IxdeZo.Data.ForbiddenNameData> ForbiddenNameDataList = new List<IxdeZo.Data.ForbiddenNameData>();

    public List<IxdeZo.Data.HeroAttriRecomData> HeroAttriRecomDataList = new List<IxdeZo.Data.HeroAttriRecomData>();

    public List<IxdeZo.Data.DailyCommonData> DailyCommonData = new List<IxdeZo.Data.DailyCommonData>();

    /// <summary>
    /// 模块开启配置表数据
    /// </summary>
    public List<FensaVel.Guider.ModuleUnlockData> ModuleUnlockDataList
    {
        get
        {
            // Same selection as MonsterDataList: English and Russian each get their own copy, any
            // other language falls back to moduleUnlockDataList_en, and the choice is made again
            // on every read.
            switch (IxdeZo.LocalizationHelper.Instance.CurLanguage)
            {
                case IxdeZo.Language.English:
                    return moduleUnlockDataList_en;
                case IxdeZo.Language.Russian:
                    return moduleUnlockDataList_ru;
                default:
                    return moduleUnlockDataList_en;
            }
        }
    }
    //模块开启配置表数据
    public List<FensaVel.Guider.ModuleUnlockData> moduleUnlockDataList_en = new List<FensaVel.Guider.ModuleUnlockData>();
    /// <summary>
    /// The Russian copy starts empty like its English twin. Adding rows to one never changes the
    /// other, so each must be filled on its own.
    /// </summary>
    public List<FensaVel.Guider.ModuleUnlockData> moduleUnlockDataList_ru = new List<FensaVel.Guider.ModuleUnlockData>();
    //触发器数据
    public List<FensaVel.Guider.SoftGuiderData> SoftGuiderDataList = new List<FensaVel.Guider.SoftGuiderData>();
    public List<FensaVel.Guider.EventTriggerGuiderData> EventTriggerGuiderDataList = new List<FensaVel.Guider.EventTriggerGuiderData>();

    public List<IxdeZo.UI.RankPrizeData> RankPrizeDataList = new List<IxdeZo.UI.RankPrizeData>();
    /// <summary>
    /// Switches between the two guild boss rank reward copies in the same way as the properties
    /// above. The guild boss tables that follow have only one copy each, so they do not change with
    /// language.
    /// </summary>
    public List<IxdeZo.Data.GuildBossRankRewardData> GuildBossRankPrizeDataList
    {
        get
        {
            switch (IxdeZo.LocalizationHelper.Instance.CurLanguage)
            {
                case IxdeZo.Language.English:
                    return guildBossRankPrizeDataList_en;
                case IxdeZo.Language.Russian:
                    return guildBossRankPrizeDataList_ru;
                default:
                    return guildBossRankPrizeDataList_en;
            }
        }
    }
    /// <summary>
    /// Here the Russian backing field is declared before the English one, unlike the other pairs.
    /// Declaration order has no effect; the switch above names each field directly.
    /// </summary>
    public List<IxdeZo.Data.GuildBossRankRewardData> guildBossRankPrizeDataList_ru = new List<IxdeZo.Data.GuildBossRankRewardData>();
    public List<IxdeZo.Data.GuildBossRankRewardData> guildBossRankPrizeDataList_en = new List<IxdeZo.Data.GuildBossRankRewardData>();

    public List<IxdeZo.Data.GuildBossData> GuildBossDataList = new List<IxdeZo.Data.GuildBossData>();

    public List<IxdeZo.Data.GuildBossTotalDamageRewardData> GuildBossTotalDamageRewardDataList = new List<IxdeZo.Data.GuildBossTotalDamageRewardData>();

    public List<IxdeZo.Data.GuildBossAttendRewardData> GuildBossAttendRewardDataList = new List<IxdeZo.Data.GuildBossAttendRewardData>();

    public List<IxdeZo.Data.EncourageCostData> GuildBossEncourageCostDataList = new List<IxdeZo.Data.EncourageCostData>();

    /// <summary>
    /// The world boss tables parallel the guild boss group but use their own element types. Only
    /// rank rewards and guild rank rewards are split by language; attend rewards, encourage costs
    /// and the boss list are single copies.
    /// </summary>
    public List<IxdeZo.Data.WorldBossData> WorldBossDataList = new List<IxdeZo.Data.WorldBossData>();
    public List<IxdeZo.Data.WorldBossAttendRewardData> WorldBossAttendRewardDataList = new List<IxdeZo.Data.WorldBossAttendRewardData>();
    public List<IxdeZo.Data.WorldBossEncourageCostData> WorldBossEncourageCostDataList = new List<IxdeZo.Data.WorldBossEncourageCostData>();
    /// <summary>
    /// English copy behind WorldBossRankRewardDataList, declared ahead of the property; the Russian
    /// copy is declared after it.
    /// </summary>
    public List<IxdeZo.Data.WorldBossRankRewardData> worldBossRankRewardDataList_en = new List<IxdeZo.Data.WorldBossRankRewardData>();
    public List<IxdeZo.Data.WorldBossRankRewardData> WorldBossRankRewardDataList
    {
        get
        {
            switch (IxdeZo.LocalizationHelper.Instance.CurLanguage)
            {
                case IxdeZo.Language.English:
                    return worldBossRankRewardDataList_en;
                case IxdeZo.Language.Russian:
                    return worldBossRankRewardDataList_ru;
                default:
                    return worldBossRankRewardDataList_en;
            }
        }
    }
    public List<IxdeZo.Data.WorldBossRankRewardData> worldBossRankRewardDataList_ru = new List<IxdeZo.Data.WorldBossRankRewardData>();
    public List<IxdeZo.Data.WorldBossGuildRankRewardData> worldBossGuildRankRewardDataList_en = new List<IxdeZo.Data.WorldBossGuildRankRewardData>();
    /// <summary>
    /// Picks worldBossGuildRankRewardDataList_en or _ru on every read, with English as the fallback
    /// for any other language.
    /// </summary>
    public List<IxdeZo.Data.WorldBossGuildRankRewardData> WorldBossGuildRankRewardDataList
    {
        get
        {
            switch (IxdeZo.LocalizationHelper.Instance.CurLanguage)
            {
                case IxdeZo.Language.English:
                    return worldBossGuildRankRewardDataList_en;
                case IxdeZo.Language.Russian:
                    return worldBossGuildRankRewardDataList_ru;
                default:
                    return worldBossGuildRankRewardDataList_en;
            }
        }
    }
    public List<IxdeZo.Data.WorldBossGuildRankRewardData> worldBossGuildRankRewardDataList_ru = new List<IxdeZo.Data.WorldBossGuildRankRewardData>();
    /// <summary>
    /// The guild battle tables have no language split, and each has its own element type, so rows
    /// cannot be put in the wrong one by mistake.
    /// </summary>
    public List<IxdeZo.Data.GuildBattleEncourageData> GuildBattleEncourageDataList = new List<IxdeZo.Data.GuildBattleEncourageData>();
    public List<IxdeZo.Data.GuildBattleStoreData> GuildBattleStoreDataList = new List<IxdeZo.Data.GuildBattleStoreData>();
    public List<IxdeZo.Data.GuildBattleAttendRewardData> GuildBattleAttendRewardDataList = new List<IxdeZo.Data.GuildBattleAttendRewardData>();
    public List<IxdeZo.Data.GuildBattleResultRewardData> GuildBattleResultRewardDataList = new List<IxdeZo.Data.GuildBattleResultRewardData>();
    public List<IxdeZo.Data.GuildBattleScoreRewardData> GuildBattleScoreRewardDataList = new List<IxdeZo.Data.GuildBattleScoreRewardData>();
    public List<IxdeZo.Data.GuildBattleRankRewardData> GuildBattleRankRewardDataList = new List<IxdeZo.Data.GuildBattleRankRewardData>();
    
    public List<IxdeZo.UI.EmotionBaseInfo> EmotionInfoList = new List<IxdeZo.UI.EmotionBaseInfo>();

    /// <summary>
    /// AllRandomDataList and AllStoreRandomDataList hold different element types despite the shared
    /// name prefix, so one cannot stand in for the other.
    /// </summary>
    public List<IxdeZo.Data.AllRandomData> AllRandomDataList = new List<IxdeZo.Data.AllRandomData>();
    public List<IxdeZo.Data.StoreItemData> AllStoreRandomDataList = new List<IxdeZo.Data.StoreItemData>();

    public List<IxdeZo.Data.DisCountRandomClass> StoreDiscountDataList = new List<IxdeZo.Data.DisCountRandomClass>();
    public List<IxdeZo.Data.GeniusRandomClass> GeniusRandomList = new List<IxdeZo.Data.GeniusRandomClass>();
    public List<IxdeZo.Data.ItemRandomClass> ItemRandomList = new List<IxdeZo.Data.ItemRandomClass>();

    public List<IxdeZo.Data.SilverDiamondRewardData> SilverDiamondRewardList = new List<IxdeZo.Data.SilverDiamondRewardData>();
    public List<IxdeZo.Data.SignUpPrizeData> SignUpPrizeDataList = new List<IxdeZo.Data.SignUpPrizeData>();
    public List<IxdeZo.Data.TotalSignUpPrizeData> TotalSignUpPrizeDataList = new List<IxdeZo.Data.TotalSignUpPrizeData>();
    /// <summary>
    /// Guider step rows sit apart from the first-open guider list below and from the soft and
    /// event-trigger guider lists above. Nothing here links them, so any joining between them
    /// happens where they are read.
    /// </summary>
    public List<FensaVel.Guider.StepData> StepDataList = new List<FensaVel.Guider.StepData>();
    /// <summary>
    /// 新手引导数据列表
    /// </summary>
    public List<FensaVel.Guider.FirstOpenGuiderData> FOGuiderDataList = new List<FensaVel.Guider.FirstOpenGuiderData>();

    public List<IxdeZo.Data.StageChestData> StageChestDataList = new List<IxdeZo.Data.StageChestData>();

    public List<IxdeZo.Data.DailyTaskData> DailyTaskDataList = new List<IxdeZo.Data.DailyTaskData>();

    public List<IxdeZo.Data.ChestTaskData> ChestTaskDataList = new List<IxdeZo.Data.ChestTaskData>();
    public List<IxdeZo.Data.AchievementTaskData> AchievementTaskDataList = new List<IxdeZo.Data.AchievementTaskData>();
    public List<IxdeZo.Data.UpgradeTaskData> UpgradeTaskDataList = new List<IxdeZo.Data.UpgradeTaskData>();
    /// <summary>
    /// English copy for UpgradeReawrdLabelDataList, declared before the property; the Russian copy
    /// follows it. The property and both fields keep the Reawrd spelling, so searches must use that
    /// spelling.
    /// </summary>
    public List<IxdeZo.Data.UpgradeRewardLabelData> upgradeReawrdLabelDataList_en = new List<IxdeZo.Data.UpgradeRewardLabelData>();
    public List<IxdeZo.Data.UpgradeRewardLabelData> UpgradeReawrdLabelDataList
    {
        get
        {
            switch (IxdeZo.LocalizationHelper.Instance.CurLanguage)
            {
                case IxdeZo.Language.English:
                    return upgradeReawrdLabelDataList_en;
                case IxdeZo.Language.Russian:
                    return upgradeReawrdLabelDataList_ru;
                default:
                    return upgradeReawrdLabelDataList_en;
            }
        }
    }
    public List<IxdeZo.Data.UpgradeRewardLabelData> upgradeReawrdLabelDataList_ru = new List<IxdeZo.Data.UpgradeRewardLabelData>();
    /// <summary>
    /// Both copies for UpgradeHeroTypeDataList are declared ahead of the property that picks
    /// between them.
    /// </summary>
    public List<IxdeZo.Data.UpgradeHeroTypeRewardData> upgradeHeroTypeDataList_en = new List<IxdeZo.Data.UpgradeHeroTypeRewardData>();
    public List<IxdeZo.Data.UpgradeHeroTypeRewardData> upgradeHeroTypeDataList_ru = new List<IxdeZo.Data.UpgradeHeroTypeRewardData>();
    /// <summary>
    /// Same per-read language switch as the other selector properties. It returns the live list,
    /// not a copy, so a caller that adds or removes rows through it changes the backing field for
    /// the current language.
    /// </summary>
    public List<IxdeZo.Data.UpgradeHeroTypeRewardData> UpgradeHeroTypeDataList
    {
        get
        {
            switch (IxdeZo.LocalizationHelper.Instance.CurLanguage)
            {
                case IxdeZo.Language.English:
                    return upgradeHeroTypeDataList_en;
                case IxdeZo.Language.Russian:
                    return upgradeHeroTypeDataList_ru;
                default:
                    return upgradeHeroTypeDataList_en;
            }
        }
    }
    public List<IxdeZo.Data.RebornExchangeRate> RebornExchangeRateData = new List<IxdeZo.Data.RebornExchangeRate>();
    public List<IxdeZo.Data.UpgradeMaxLevel> UpgradeMaxLevelList = new List<IxdeZo.Data.UpgradeMaxLevel>();

    public List<IxdeZo.Data.SevenDayActivity> SevenDayDiamondActivityList = new List<IxdeZo.Data.SevenDayActivity>();

    /// <summary>
    /// The six reward tables from here down all use RankRewardData. As with the RandomObject lists,
    /// rows put in the wrong one still compile; only the field name separates the power-rank list
    /// from the purchase and cost lists.
    /// </summary>
    public List<IxdeZo.Data.RankRewardData> PowerRankRewardList = new List<IxdeZo.Data.RankRewardData>();

    public List<IxdeZo.Data.RankRewardData> PvpDamageRewardList = new List<IxdeZo.Data.RankRewardData>();

    public List<IxdeZo.Data.RankRewardData> AllPurchaseRewardList = new List<IxdeZo.Data.RankRewardData>();

    public List<IxdeZo.Data.RankRewardData> OnePurchaseRewardList = new List<IxdeZo.Data.RankRewardData>();

    public List<IxdeZo.Data.RankRewardData> OneCostRewardList = new List<IxdeZo.Data.RankRewardData>();
    public List<IxdeZo.Data.RankRewardData> AllCostRewardList = new List<IxdeZo.Data.RankRewardData>();

    public List<IxdeZo.Data.PurchaseData> PurchaseDiamondList = new List<IxdeZo.Data.PurchaseData>();

    public List<IxdeZo.Data.CompensateData> CompensateData = new List<IxdeZo.Data.CompensateData>();

    /// <summary>
    /// Team stage, secret stage and the two secret drop tables are single lists with different
    /// element types. Any link between a stage and its drops is made by the code that reads them,
    /// not here.
    /// </summary>
    public List<IxdeZo.Data.TeamStageData> TeamStageDataList = new List<IxdeZo.Data.TeamStageData>();

    public List<IxdeZo.Data.SecretStageData> SecretStageDataList = new List<IxdeZo.Data.SecretStageData>();

    public List<IxdeZo.Data.SecretDropData> SecretDropDataList = new List<IxdeZo.Data.SecretDropData>();

    public List<IxdeZo.Data.SecretStageDropData> SecretStageDropDataList = new List<IxdeZo.Data.SecretStageDropData>();

    /// <summary>
    /// Four tables share PetUpData. Level, star, skill and refine rows are told apart only by which
    /// field holds them, so code filling them must target each field by name.
    /// </summary>
    public List<IxdeZo.Data.PetUpData> PetLevelUpList = new List<IxdeZo.Data.PetUpData>();
    public List<IxdeZo.Data.PetUpData> PetStarUpList = new List<IxdeZo.Data.PetUpData>();
    public List<IxdeZo.Data.PetUpData> PetSkillUpList = new List<IxdeZo.Data.PetUpData>();
    public List<IxdeZo.Data.PetUpData> PetAttriRefineList = new List<IxdeZo.Data.PetUpData>();
    public List<IxdeZo.Data.PetAssistAttriData> PetAttriDataList = new List<IxdeZo.Data.PetAssistAttriData>();
    public List<IxdeZo.Data.PetSkillData> PetSkillDataList = new List<IxdeZo.Data.PetSkillData>();
    public List<IxdeZo.Data.PetData> AllPetData = new List<IxdeZo.Data.PetData>();
    public List<IxdeZo.Data.PetRankUpData> PetRankUpList = new List<IxdeZo.Data.PetRankUpData>();
    public List<IxdeZo.Data.PetDrawingRewardPoolData> PetDrawingDataList = new List<IxdeZo.Data.PetDrawingRewardPoolData>();
    public List<IxdeZo.Data.PetRandomEventData> PetRandomEventDataList = new List<IxdeZo.Data.PetRandomEventData>();
    public List<IxdeZo.Data.PetDrawingItemData> PetDrawingItemDataList = new List<IxdeZo.Data.PetDrawingItemData>();
    public List<IxdeZo.Data.PetStoreData> PetStoreDataList = new List<IxdeZo.Data.PetStoreData>();

    public List<IxdeZo.Data.RefineNumData> RefineNumDataList = new List<IxdeZo.Data.RefineNumData>();
    public List<IxdeZo.Data.PetSkillPowerData> PetSkillPowerDataList = new List<IxdeZo.Data.PetSkillPowerData>();
    public List<IxdeZo.Data.PetAttriPowerData> PetPowerAttriList = new List<IxdeZo.Data.PetAttriPowerData>();

    /// <summary>
    /// Guild tech and common settings are plain lists. Even a table that holds a single settings
    /// row is still a List, so readers must handle it being empty.
    /// </summary>
    public List<IxdeZo.Data.GuildTechSetting> GuildTechSettingList = new List<IxdeZo.Data.GuildTechSetting>();
    public List<IxdeZo.Data.GuildCommonSetting> GuildCommonSettingList = new List<IxdeZo.Data.GuildCommonSetting>();
    
    public List<IxdeZo.Data.GuildTaskData> GuildTaskDataList = new List<IxdeZo.Data.GuildTaskData>();
    public List<IxdeZo.Data.GuildStoreData> GuildStoreDataList = new List<IxdeZo.Data.GuildStoreData>();
    /// <summary>
    /// WorldStoreDataList reuses the GuildStoreData element type, so guild and world store rows
    /// have the same shape but live in separate lists.
    /// </summary>
    public List<IxdeZo.Data.GuildStoreData> WorldStoreDataList = new List<IxdeZo.Data.GuildStoreData>();

    /// <summary>
    /// 宝石Model数据列表
    /// </summary>
    public List<IxdeZo.Data.JewelData> AllJewelData = new List<IxdeZo.Data.JewelData>();

    /// <summary>
    /// Jewel skills, box drops and boxes are kept apart from AllJewelData. Matching a jewel to its
    /// skill or box rows is left to the code that reads them.
    /// </summary>
    public List<IxdeZo.Data.JewelSkillData> AllJewelSkill = new List<IxdeZo.Data.JewelSkillData>();

    public List<IxdeZo.Data.JewelDropData> JewelBoxDropData = new List<IxdeZo.Data.JewelDropData>();

    public List<IxdeZo.Data.JewelBoxData> JewelBoxDataList = new List<IxdeZo.Data.JewelBoxData>();
    /// <summary>
    /// VIP特权模型数据
    /// </summary>
    public List<IxdeZo.Data.VIPDescribeLabel> VIPLabels
    {
        // Picks vipLabels_en or vipLabels_ru on every read, with English as the fallback for any
        // other language. Privilege and VIP reward rows below have one copy each.
        get
        {
            switch (IxdeZo.LocalizationHelper.Instance.CurLanguage)
            {
                case IxdeZo.Language.English:
                    return vipLabels_en;
                case IxdeZo.Language.Russian:
                    return vipLabels_ru;
                default:
                    return vipLabels_en;
            }
        }
    }
    public List<IxdeZo.Data.VIPDescribeLabel> vipLabels_en = new List<IxdeZo.Data.VIPDescribeLabel>();
    public List<IxdeZo.Data.VIPDescribeLabel> vipLabels_ru = new List<IxdeZo.Data.VIPDescribeLabel>();
    
    
    public List<IxdeZo.Data.PrivilegeData> PrivilegeDataList = new List<IxdeZo.Data.PrivilegeData>();
    
    public List<IxdeZo.Data.VIPRewardData> VIPRewardList = new List<IxdeZo.Data.VIPRewardData>();
    
    public List<IxdeZo.Data.RefreshTimesPriceData> RefreshTimesPriceList = new List<IxdeZo.Data.RefreshTimesPriceData>();

    public List<IxdeZo.Data.FashionData> FashionDataList = new List<IxdeZo.Data.FashionData>();

    /// <summary>
    /// Offline reward and HappySeven rows are single lists with no language split.
    /// </summary>
    public List<IxdeZo.Data.OfflineRewarData> OffLineRewardData = new List<IxdeZo.Data.OfflineRewarData>();
    public List<IxdeZo.Data.HappySevenData> HappySevenData = new List<IxdeZo.Data.HappySevenData>();
    public List<IxdeZo.Data.StageChestEquipData> StageChestEquipDataList = new List<IxdeZo.Data.StageChestEquipData>();
    public List<IxdeZo.Data.PetRankRewardData> PetRankList = new List<IxdeZo.Data.PetRankRewardData>();
    public List<IxdeZo.Data.PetActivityRewardData> PetRewardList = new List<IxdeZo.Data.PetActivityRewardData>();
    /// <summary>
    /// PetRewardList, SuperRewardList and, further down, the three Wish lists all hold
    /// PetActivityRewardData. They share one shape and differ only by the field that holds them.
    /// </summary>
    public List<IxdeZo.Data.PetActivityRewardData> SuperRewardList = new List<IxdeZo.Data.PetActivityRewardData>();

    public List<IxdeZo.Data.TotemData> TotemDataList = new List<IxdeZo.Data.TotemData>();
    public List<IxdeZo.Data.TotemAttriGrowth> TotemAttriGrowthList = new List<IxdeZo.Data.TotemAttriGrowth>();

    public List<IxdeZo.Data.AdventureMapData> AdventureMapDataList = new List<IxdeZo.Data.AdventureMapData>();
    /// <summary>
    /// Win and lose adventure rewards share the AdvRewardData type and are told apart only by
    /// field.
    /// </summary>
    public List<IxdeZo.Data.AdvRewardData> AdvWinRewardDataList = new List<IxdeZo.Data.AdvRewardData>();
    public List<IxdeZo.Data.AdvRewardData> AdvLoseRewardDataList = new List<IxdeZo.Data.AdvRewardData>();
    public List<IxdeZo.Data.AdvQuestionData> AdvQuestionDataList = new List<IxdeZo.Data.AdvQuestionData>();
    public List<IxdeZo.Data.TotemLevelUpCostData> TotemLevelUpDataList = new List<IxdeZo.Data.TotemLevelUpCostData>();
    public List<IxdeZo.Data.TotemRankUpCostData> TotemRankUpDataList = new List<IxdeZo.Data.TotemRankUpCostData>();
    public List<IxdeZo.Data.PetActivityRewardData> WishPetFragList = new List<IxdeZo.Data.PetActivityRewardData>();
    public List<IxdeZo.Data.PetActivityRewardData> WishGeniusFragList = new List<IxdeZo.Data.PetActivityRewardData>();
    public List<IxdeZo.Data.PetActivityRewardData> WishTotemList = new List<IxdeZo.Data.PetActivityRewardData>();

    public List<IxdeZo.Data.WeeklyActivityData> WeeklyTaskData = new List<IxdeZo.Data.WeeklyActivityData>();
    public List<IxdeZo.Data.FBInviteData> InvitedRewardList = new List<IxdeZo.Data.FBInviteData>();
    /// <summary>
    /// The localization text tables are separate LocalizationData lists for each area, not one
    /// combined list. None of them goes through the CurLanguage switch used by the properties
    /// above; each is one list whatever the active language.
    /// </summary>
    public List<IxdeZo.LocalizationData> LocalizationTaskData = new List<IxdeZo.LocalizationData>();
    public List<IxdeZo.LocalizationData> LocalizationItemData = new List<IxdeZo.LocalizationData>();
    public List<IxdeZo.LocalizationData> LocalizationAdvData = new List<IxdeZo.LocalizationData>();
    public List<IxdeZo.LocalizationData> LocalizationEquipData = new List<IxdeZo.LocalizationData>();
    public List<IxdeZo.LocalizationData> LocalizationJewelData = new List<IxdeZo.LocalizationData>();
    public List<IxdeZo.LocalizationData> LocalizationPetData = new List<IxdeZo.LocalizationData>();
    public List<IxdeZo.LocalizationData> LocalizationMapNameData = new List<IxdeZo.LocalizationData>();
    public List<IxdeZo.LocalizationData> LocalizationSkillData = new List<IxdeZo.LocalizationData>();
    public List<IxdeZo.LocalizationData> LocalizationGeniusData = new List<IxdeZo.LocalizationData>();
    public List<IxdeZo.LocalizationData> LocalizationArtiFashionData = new List<IxdeZo.LocalizationData>();
    public List<IxdeZo.LocalizationData> LocalizationActivityRankData = new List<IxdeZo.LocalizationData>();
    public List<IxdeZo.LocalizationData> LocalizationCSData = new List<IxdeZo.LocalizationData>();
    /// <summary>
    /// LocalizationCSData has three suffixed variants. The suffixes are names only: this class
    /// neither picks among them nor relates them to the unsuffixed list.
    /// </summary>
    public List<IxdeZo.LocalizationData> LocalizationCSData_JG = new List<IxdeZo.LocalizationData>();
    public List<IxdeZo.LocalizationData> LocalizationCSData_Old = new List<IxdeZo.LocalizationData>();
    public List<IxdeZo.LocalizationData> LocalizationCSData_Hypnus = new List<IxdeZo.LocalizationData>();
    /// <summary>
    /// Prefab text also has a suffixed variant kept as a separate list, with nothing here choosing
    /// between the two.
    /// </summary>
    public List<IxdeZo.LocalizationData> LocalizationPrefabData = new List<IxdeZo.LocalizationData>();
    public List<IxdeZo.LocalizationData> LocalizationPrefabData_Hypnus = new List<IxdeZo.LocalizationData>();
    /// <summary>
    /// Nothing in this class lists its own fields. A new table needs only a new field, plus a case
    /// in every language switch if it gets language copies.
    /// </summary>
    public List<IxdeZo.LocalizationData> LocalizationServerData = new List<IxdeZo.LocalizationData>();
}
