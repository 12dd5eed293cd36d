/*
 * Declares the game's shared vocabulary: enums, a few plain structs, a delegate and interfaces,
 * split across the IxdeZo, IxdeZo.Data, IxdeZo.DataInterface and IxdeZo.BulletTrack namespaces.
 * Many enum members take their value from their position, so inserting a member renumbers every
 * member after it. Several enums repeat member names with different numbers, so converting between
 * them has to go by name; a cast goes by value and lands on another member. The interfaces
 * describe read-only role, pet, skill and genius data and the logic objects that hand that data
 * out and process hits. Several types are exposed to Lua through xLua attributes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using IxdeZo.Data;
using IxdeZo.DataInterface;

namespace IxdeZo
{
    /// <summary>
    /// Default is 0, so an unset Language field or default(Language) reads as Default; Chinese,
    /// English and Russian follow by position as 1, 2 and 3.
    /// </summary>
    public enum Language
    {
        Default = 0,
        Chinese,
        English,
        Russian,
    }

    /// <summary>
    /// Members take 0, 1 and 2 from their position, so adding one in the middle would renumber
    /// OfflineBonus.
    /// </summary>
    public enum BonusEnum
    {
        AllExtraGold,
        AllExtraExp,
        OfflineBonus,
    }

    /// <summary>
    /// Numbering starts at 1 and runs by position to 8 for the last step, so default(TWLogProgress)
    /// is 0, which names no member; the identifiers are Chinese, which C# allows.
    /// </summary>
    public enum TWLogProgress
    {
        游戏开始 = 1,
        资源更新,
        SDK载入开始,
        SDK载入成功,
        注册账号,
        创建角色,
        资源载入开始,
        进入游戏,
    }

    /// <summary>
    /// OK is 1 and the rest follow as 2, 3 and 4, so a zero value names no send state.
    /// </summary>
    public enum ChatSendState
    {
        OK = 1,
        Waiting,
        Retrying,
        Fail,
    }
}


namespace IxdeZo.Data
{
    #region AdvAutomaton Related Types
    /// <summary>
    /// Values are explicit and skip 7 and 8, so casting 7 or 8 gives an unnamed value for which
    /// Enum.IsDefined returns false; Start and End sit at 22 and 23, after the totem range.
    /// </summary>
    public enum AdvGridType
    {
        Empty = 0,              //空地
        Fight = 1,              //怪物
        Question = 2,           //问号
        Businessman = 3,        //商人
        Diamond = 4,            //钻石
        Double_Diamond = 5,     //双倍钻石
        Chest = 6,              //宝箱
        TotemMat_Common = 9,    //默文（通用）
        TotemMat_HP = 10,       //默文（生命）
        TotemMat_Attack = 11,   //默文（攻击）
        TotemMat_Hit = 12,      //默文（命中）
        TotemMat_Dodge = 13,    //默文（闪避）
        TotemMat_Critical = 14, //默文（暴击）
        TotemMat_Tenacity = 15, //默文（坚韧）
        Totem_HP = 16,          //图腾（生命）
        Totem_Attack = 17,      //图腾（攻击）
        Totem_Hit = 18,         //图腾（命中）
        Totem_Dodge = 19,       //图腾（闪避）
        Totem_Critical = 20,    //图腾（暴击）
        Totem_Tenacity = 21,    //图腾（坚韧）
        Start = 22,             //起始
        End = 23,               //终点
    }
    #endregion

    #region CommonReward Related Types
    /// <summary>
    /// Values run from 1 to 17 with nothing at 0, so an uninitialised CommonRewardType field holds
    /// a value that matches no reward kind.
    /// </summary>
    public enum CommonRewardType
    {
        Gold = 1,//金币
        Diamond = 2,//钻石
        Honour = 3,//荣誉
        Equip = 4,//装备
        Item = 5,//材料
        GeniusFrag = 6,//天赋碎片
        Genius = 7,//天赋
        Melten = 8,//传奇魔石
        Fashion = 9,//时装
        PetFrag = 10,//锤子
        Pet = 11,//宠物
        FashionReward = 12,//代金券
        GuildGold = 13,//工会金币
        Jewel = 14,//宝石
        VipValue = 15,//vip经验值
        CourageEssence = 16,//勇气精华
        SoulCoin = 17,//英魂币

    }

    /// <summary>
    /// User, Stage and All take 0, 1 and 2 by position, so User is the default.
    /// </summary>
    public enum DataSource
    {
        User,
        Stage,
        All,
    }
    #endregion

    #region DataGetDescription
    /// <summary>
    /// Values start at 1, so default(DataGetType) is 0 and matches none of the four calculation
    /// modes.
    /// </summary>
    public enum DataGetType
    {
        AddValue = 1,//基础数量叠加
        RefreshValue = 2,//基础数量覆盖
        AddTimes = 3,//calBase和destination相加后乘以1+para，如果condition成立，第二次及以后乘以1+condition.Value2
        MultiPara = 4,//calBase和destination相乘后再乘以1+para
    }

    #endregion

    #region Activity
    /// <summary>
    /// A value type: assigning or passing it copies all four ints, and a new instance starts with
    /// every field at 0.
    /// </summary>
    public struct topRankData
    {
        public int CurrentRank;
        public int RankDelta;
        public int RewardDiamond;
        public int OldRank;
    }

    /// <summary>
    /// ALREADY_RECEIVED and RECEIVED are aliases of FINISHED, so all three equal 0 and compare
    /// equal; ToString or Enum.GetName on 0 may return any of the three names, so only the value
    /// identifies this state.
    /// </summary>
    public enum ActivityDetailStatus
    {
        FINISHED = 0, NOT_COMPLETE = 1, COMPLETE_BUT_NOT_RECEIVED = 2,
        // The name that the activity rows use for a taken reward.
        ALREADY_RECEIVED = FINISHED,
        // The name that the privilege gift rows use for a gift taken as often as it may be.
        RECEIVED = FINISHED
    }

    /// <summary>
    /// MonthCard is 0 here but 2 in PrivilegeType and PurchaseType, so a numeric cast between them
    /// turns PrivilegeType.MonthCard (2) into ActivityNeededType.Privilege.
    /// </summary>
    public enum ActivityNeededType
    {
        MonthCard = 0,
        UltraCard = 1,
        Privilege = 2
    }
    /// <summary>
    /// Numbering starts at 1 and follows declaration order up to 29 for the last member, so
    /// inserting a member shifts every later value.
    /// </summary>
    public enum ActivityModel
    {
        首冲奖励 = 1,
        成长基金,
        累计充值,
        每日充值,
        累计消费,
        七日登录,
        累计登陆,
        幸运大转盘,
        战力排行,
        竞技场伤害,
        钻石大转盘,
        特权礼包,
        十连抽打折,
        宠物打折,
        铁匠铺打折,
        竞技场翻倍,
        地牢翻倍,
        秘境翻倍,
        兑换码,
        本服充值榜,
        全服充值榜,
        本服消费榜,
        单笔礼包,
        单笔充值,
        充值返利,
        宠物排行榜,
        每日消费,
        全服消费,
        每周福利,
    }
    /// <summary>
    /// MONTH_CARD and ULTRA_CARD sit at 100 and 101, clear of the 0 to 15 range of numbered
    /// privileges, so the two groups never collide; default(ActivityPrivilegeType) is PRIVILEGE_0.
    /// </summary>
    public enum ActivityPrivilegeType
    {
        MONTH_CARD = 100,
        ULTRA_CARD = 101,
        PRIVILEGE_0 = 0,   //奖励双倍
        PRIVILEGE_1 = 1,   //被动收益
        PRIVILEGE_2 = 2,   //打折购买　GEM
        PRIVILEGE_3 = 3,   //每周钻石
        PRIVILEGE_4 = 4,   //回归奖励
        PRIVILEGE_5 = 5,   //价格领取
        PRIVILEGE_6 = 6,   //时装购买
        PRIVILEGE_7 = 7,   //可零元购买礼包
        PRIVILEGE_8 = 8,   //详细领取礼物
        PRIVILEGE_9 = 9,   //个性化聊天字体色彩
        PRIVILEGE_10 = 10, //娃娃机领奖品
        PRIVILEGE_11 = 11, //秘密奖励翻倍
        PRIVILEGE_12 = 12, //根据个性化设置更改的以下数值赠送高级及超级宝石
        PRIVILEGE_13 = 13, //固定商店十抽原本750钻石 折算为75钻石 GEM
        PRIVILEGE_14 = 14, //减少魂币对宠物价格 GEM
        PRIVILEGE_15 = 15, //减少高级及超级宝石合成铁匠分解台价格 GEM
    }

    /// <summary>
    /// NONE is 0, so an unset ActivityValueBase reads as NONE.
    /// </summary>
    public enum ActivityValueBase
    {
        NONE = 0, USE_DIAMOND = 1, LEVEL_UP = 2, MAX_FIGHT_POWER = 3
    }
    #endregion

    #region Attri Related Types
    /// <summary>
    /// 角色基础属性 SoulLords
    /// </summary>
    public enum FLAttri
    {
        /// <summary>
        /// Strength is 0 here but 1 in JewelEffectType, so a cast between the two is off by one:
        /// JewelEffectType.Strength (1) cast to FLAttri gives Agility.
        /// </summary>
        Strength = 0,
        Agility = 1,
        Intelligence = 2,
        Spirit = 3,
        Stamina = 4,
        Luck = 5,
    }

    /// <summary>
    /// 角色战斗属性 SoulLords
    /// </summary>
    public enum SLAttri
    {
        HP = 0,
        PhyAttack = 1,
        MagAttack = 2,
        Critical = 3,
        Armour = 4,
        MagicRes = 5,
        Dodge = 6,
        Hit = 7,
        Tenacity = 8,
        Arp = 9,
        Mgp = 10,
        AttackSpeed = 11,
    }

    /// <summary>
    /// Numeric order follows declaration order (S 0, A 1, B 2, C 3), not the alphabet, so sorting
    /// by value puts S first.
    /// </summary>
    public enum AttriQualityType
    {
        S, A, B, C,
    }
    #endregion

    #region BattleData Related Types
    /// <summary>
    /// Resting is 0 and so the default state; the others follow by position as 1 to 4.
    /// </summary>
    public enum BattleStateEnum
    {
        Resting,     //处于繁忙中
        Enlisting,   //正在报名中
        Preparing,   //正在准备开始
        Fighting,    //正在战斗中
        Matching,    //匹配中
    }

    /// <summary>
    /// Win is 0, so a default BattleResultEnum reads as a win rather than as no result.
    /// </summary>
    public enum BattleResultEnum
    {
        Win,//胜利
        Lose,//失败
        Draw,//平局
    }

    #endregion

    #region Building Related Types
    /// <summary>
    /// Five building kinds, numbered 0 to 4 by position, with Chinese identifiers.
    /// </summary>
    public enum BuildingTypeEnum
    {
        铁匠铺,
        哨塔,
        兵营,
        营地,
        城堡,
    }
    #endregion

    #region Chat Related Enums
    /// <summary>
    /// normal is 0 and therefore the default; admin is 1.
    /// </summary>
    public enum ChatterAuthor
    {
        normal,
        admin
    }

    /// <summary>
    /// Exposed to Lua through xLua; normal is 0 and therefore the default kind of line.
    /// </summary>
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public enum ChatLineTypeEnum
    {
        normal,
        redpack,
        whisper
    }

    /// <summary>
    /// small, middle and large take 0, 1 and 2 in declaration order.
    /// </summary>
    public enum RedPackTypeEnum
    {
        small,
        middle,
        large
    }

    /// <summary>
    /// Exposed to Lua; low, medium and high are 0, 1 and 2, so the values rise in the same order as
    /// the names.
    /// </summary>
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public enum ChatRoomStatus
    {
        low,
        medium,
        high
    }

    /// <summary>
    /// CSharpCallLua lets a Lua function be converted to this delegate, so C# code can call it with
    /// a key name and a Hashtable.
    /// </summary>
    [XLua.CSharpCallLua]
    public delegate void MessageDelegate(string keyName, Hashtable hash);
    #endregion

    #region District Type
    /// <summary>
    /// Close is -1 and the rest start at 1, so 0 is the default value yet names no state.
    /// </summary>
    public enum DistrictState
    {
        Free = 1,
        Busy,
        Full,
        Close = -1
    }
    #endregion

    #region Equip的类型定义
    /// <summary>
    /// Exposed to Lua; the values 1 to 5 match ItemColor name for name, so a cast between the two
    /// keeps the same color.
    /// </summary>
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public enum EquipColor
    {
        White = 1,
        Green,
        Blue,
        Purple,
        Gold,
    }

    /// <summary>
    /// Exposed to Lua; the slots are numbered 0 to 7 by position, so Helmet is the default.
    /// </summary>
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public enum EquipPos
    {
        Helmet,
        Armour,
        Weapon,//主手武器
        OHWeapon,//副手武器
        Glove,
        Boots,
        Necklace,
        Ring,
    }
    #endregion

    #region FashionData
    /// <summary>
    /// Slots run from 1 (Helmet) to 6 (Wing), so 0 names no slot.
    /// </summary>
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public enum FashionPos
    {
        Helmet =1,//头盔
        Mask,//面具
        Bracer,//护腕
        Weapon,//武器
        Belt,//腰带
        Wing,//翅膀
    }
    /// <summary>
    /// Holds one id for each FashionPos slot plus a body id; as a struct it is copied on assignment
    /// and starts with every id at 0.
    /// </summary>
    public struct FashionCptData
    {
        public int bodyID;
        public int helmetID;
        public int maskID;
        public int bracerID;
        public int weaponID;
        public int beltID;
        public int wingID;
    }
    #endregion

    #region Genius Related Types
    /// <summary>
    /// Magic is 0, Physical 1 and Universe 2, by position.
    /// </summary>
    public enum GeniusOccupationType
    {
        Magic,
        Physical,
        Universe,
    }

    /// <summary>
    /// PrivilegeGift is 0 and therefore the default source.
    /// </summary>
    public enum GeniusSourceType
    {
        PrivilegeGift,
        Stage,
        Store,
    }

    /// <summary>
    /// The group headers below are only comments: values run without a break from
    /// MagicAttackStrengthen at 0 to TimeExpand at 27, so adding a member inside any group
    /// renumbers every later one.
    /// </summary>
    public enum GeniusType
    {
        //魔法
        MagicAttackStrengthen,//魔法攻击力提升
        PhysicalAttackStrengthen,//物理攻击力提升
        Spine,//坚韧提升
        MagicGuardConvert,//魔法防御力转换
        PhysicalDefenceConvert,//物理防御力转换
        //物理
        CleavingAttack,//基础力量提升
        Cruelty,//残暴
        AttackFirst,//优先攻击
        CriticalBeat,//暴击重击
        Fanaticism,//狂热
        Proficient,//熟练
        MasterCollect,//主人采集
        Plunder,//掠夺
        //辅助
        DevotionAura,//奉献光环
        FesteringAura,//腐朽光环
        CommandAura,//威慑光环
        ElfAura,//精灵光环
        MagicForceField,//魔法力场
        FailureForceField,//失效力场
        ArcaneForceField,//神秘力场
        WeakForceField,//虚弱力场
        //光暗
        EvilAura,//邪恶光环
        DegenAura,//退化光环
        VampiricAura,//吸血光环
        GodBlessField,//神佑力场
        DespairFight,//绝望斗志
        //通用
        RuggedShell,//坚韧外壳
        TimeExpand,//时限扩张
    }
    #endregion

    #region Guild Related Types
    /// <summary>
    /// Leader is 0, so a default GuildAuthor reads as the top rank.
    /// </summary>
    public enum GuildAuthor
    {
        Leader,
        ViceLeader,
        Member,
    }

    /// <summary>
    /// Create is 0 and the rest follow by position up to Demoted at 5.
    /// </summary>
    public enum GuildCommonAction
    {
        Create,
        Join, 
        Kicked,
        Exit,
        Promoted,
        Demoted
    }

    /// <summary>
    /// Explicit values 1 to 7, so reordering the lines leaves the numbers unchanged.
    /// </summary>
    public enum GuildTaskType
    {
        KillMonster = 1,//击杀怪物
        TeamSecret=2,//组队秘境
        ChallengeGuildBoss=3,//挑战工会boss
        GeniusSend = 4,//天赋送贡献
        Donate = 5,//主动献金
        FastFight=6,//地牢极速战斗
        Melten=7,//使用传奇魔石熔炼
    }

    /// <summary>
    /// HitPoint is an alias of HP with the same value 0, so both names compare equal and ToString
    /// on that value may return either name.
    /// </summary>
    public enum GuildTechBonusType
    {
        HP, Damage,
        HitPoint = HP
    }
    #endregion

    #region HeroType
    /// <summary>
    /// Knight is 1 here but 2 in MatchedHeroType, whose order differs; a direct cast turns
    /// HeroType.Knight (1) into MatchedHeroType.Warrior, so conversion has to go by name.
    /// </summary>
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public enum HeroType
    {
        //职业
        Knight = 1, Warrior, Archer, Mage
    }
    #endregion

    #region Item Related Types
    /// <summary>
    /// Starts at 1, so 0 names no color; Gold is 5.
    /// </summary>
    public enum ItemColor
    {
        White = 1,
        Green,
        Blue,
        Purple,
        Gold,
    }

    /// <summary>
    /// CommonBoss is 0, so the default is CommonBoss and not Other, which is 2.
    /// </summary>
    public enum ItemFromType
    {
        CommonBoss,
        DungeonBoss,
        Other,
    }

    /// <summary>
    /// Starts at 1 and runs to RandomBox at 7, so 0 matches no item type.
    /// </summary>
    public enum ItemType
    {
        Common = 1,
        JewelBox,
        ChooseBox,
        UseItem,
        JewelChooseBox,
        ManyChooseBox,
        RandomBox,
    }
    #endregion

    #region Jewel Related Types
    /// <summary>
    /// Exposed to Lua and marked for xLua hotfix injection in stateless mode; the first six names
    /// repeat FLAttri but take 1 to 6, and the Gem_ effects follow as 7 to 12.
    /// </summary>
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    [XLua.Hotfix(XLua.HotfixFlag.Stateless)]
    public enum JewelEffectType
    {
        Strength = 1,
        Agility,
        Intelligence,
        Spirit,
        Stamina,
        Luck,
        Gem_ExtraAtk,
        Gem_Bleed,
        Gem_MissFog,
        Gem_Fog,
        Gem_StarFall,
        Gem_LightChain,
    }

    /// <summary>
    /// Common is 1 and Super is 2, so a zero value names no jewel type.
    /// </summary>
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    [XLua.Hotfix(XLua.HotfixFlag.Stateless)]
    public enum JewelType
    {
        Common = 1,
        Super,
    }
    #endregion

    #region Lottery Related Types
    /// <summary>
    /// Implementers receive a single CommonRewardData through SetThisRewardInfo.
    /// </summary>
    public interface IRewardSet
    {
        void SetThisRewardInfo(CommonRewardData reward);
    }
    #endregion

    #region Mail Related Types
    /// <summary>
    /// Starts at 1 and ends with Compensate at 4.
    /// </summary>
    public enum MailTag
    {
        Normal = 1,
        Purchase,
        DailyReward,
        Compensate,
    }
    #endregion

    #region MarkSkillType
    /// <summary>
    /// Common is 0 and therefore the default series.
    /// </summary>
    public enum MSkillType
    {
        Common,//通用系列
        Exclusive, //独有系列
    }
    #endregion

    #region MatchedHeroType
    /// <summary>
    /// Exposed to Lua; All is 0 and therefore the default, and the hero kinds follow in a different
    /// order from HeroType.
    /// </summary>
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public enum MatchedHeroType
    {
        All = 0, Warrior, Knight, Archer, Mage
    }
    #endregion

    #region Pet Related Types
    /// <summary>
    /// Once is 0 and Tence is 1.
    /// </summary>
    public enum PetActivityType
    {
        Once,//单次行为
        Tence,//十连练习
    }

    /// <summary>
    /// Numbering starts at 1 for the first entry and runs to 3.
    /// </summary>
    public enum PetActivityTypeName
    {
        大圣降临=1,
        夏日清凉,
        午时已到,
    }

    /// <summary>
    /// Values start at 1 and run by position to AddHit at 15, so 0 names no attribute.
    /// </summary>
    public enum PetAttriType
    {
        AddGold = 1, //金币掉落增加百分比
        AddExp, //经验掉落增加百分比
        AddEquipRate,//装备掉落概率增加千分比
        AddNormalAttack,//物理攻击伤害百分比
        SubNormalHurt,//物理攻击承受伤害百分比
        AddSkillAttack,//魔法攻击伤害百分比
        SubSkillHurt,//魔法攻击承受伤害百分比
        AddLife,//生命值
        AddCritResult,//暴击系数增加
        AddArmour,//护甲值
        AddMagicRes,//魔抗值
        AddCritRate,//暴击率
        AddTenacity,//坚韧
        AddDodge,//闪避
        AddHit,//命中
    }

    /// <summary>
    /// Explicit 0 and 1, with Normal as the default.
    /// </summary>
    public enum PetColorType
    {
        Normal = 0,
        Gold = 1,
    }

    public enum PetMoveType
    {
        Walk = 0,
        Fly = 1,
    }

    /// <summary>
    /// Uses the same S-to-C numbering as AttriQualityType but is a separate type, so mixing the two
    /// needs a cast.
    /// </summary>
    public enum PetQualityType
    {
        S,A,B,C,
    }

    /// <summary>
    /// Secret is 0 and therefore the default source.
    /// </summary>
    public enum PetSourceType
    {
        Secret,
        PetDrawing,
        Gift,
        PetStore
    }

    /// <summary>
    /// Lock is 0 and therefore the default state; Assist is 2.
    /// </summary>
    public enum PetState
    {
        Lock,//拥有
        Available,//解锁待召唤
        Assist,//已召唤
    }
    #endregion

    #region Player Mpver Calculator Type
    /// <summary>
    /// Attri is 0 and the rest follow by position up to Jewel at 4.
    /// </summary>
    public enum PowerChangeTriggerEnum
    {
        Attri,
        Skill,
        Genius,
        Pet,
        Jewel,
    }
    #endregion

    #region Privilege Related Enums
    /// <summary>
    /// Exposed to Lua; Normal is 1, so 0 names no privilege.
    /// </summary>
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public enum PrivilegeType
    {
        Normal = 1,
        MonthCard,//月卡
        UltraCard,//终身卡
    }
    #endregion

    #region Purchase Related Types
    /// <summary>
    /// MonthCard (2) and UltraCard (3) carry the same numbers as in PrivilegeType, while Diamond
    /// takes 1 where PrivilegeType has Normal.
    /// </summary>
    public enum PurchaseType
    {
        Diamond = 1,
        MonthCard,
        UltraCard,
        Activity,
    }
    #endregion

    #region RandomStore
    /// <summary>
    /// Store is 0 and the default; the gold and silver draws are not grouped by number (GoldTence
    /// 1, GoldOnce 2, SilverOnce 3, SilverTence 4).
    /// </summary>
    public enum RandomType
    {
        Store,//商店抽将，钻石
        GoldTence,//金币十连
        GoldOnce,//单抽黄金
        SilverOnce,//单抽银币
        SilverTence,//银币十连
    }
    #endregion

    #region ReceiveState
    /// <summary>
    /// Exposed to Lua; the explicit values make NotAvailable (0) the default.
    /// </summary>
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public enum ReceiveState
    {
        NotAvailable = 0, Available = 1, Received = 2
    }
    #endregion

    #region ResurceType
    /// <summary>
    /// Other is 0 and the default; the rest follow by position across the lines, up to Melten at
    /// 24.
    /// </summary>
    public enum RewardSourceType
        //奖励来源类型
    {
        Other = 0, NormalStage, DungeonStage,
        TeamSecret, Activity, Store, DiamondBuy, Task, Mail, Guild, SignUp, Card,
        Privilege, FromItem, GeniusTence, GeniusOnce, PetOnce, PetTence, ActivityOnce,
        ActivityTence, Pet, JewelGenerate, WorldBoss, Make, Melten
    }
    #endregion

    #region Role Data Logic
    /// <summary>
    /// Hands out the hero's IRoleData and a list of IRoleData for friendly roles.
    /// </summary>
    public interface IRoleHeroDataLogic
    {
        IRoleData GetHeroIRoleData();
        List<IRoleData> GetFriendIRoleData();
    }

    /// <summary>
    /// Each method returns a list of IRoleData for one group of opponents.
    /// </summary>
    public interface IRoleMonsterDataLogic
    {
        List<IRoleData> GetSomeMonsterIRoleData();
        List<IRoleData> GetBossIRoleData();
        List<IRoleData> GetDungeonBossIRoleData();
        List<IRoleData> GetPVPEnemyIRoleData();
        List<IRoleData> GetSecretMonsterIRoleData();
        List<IRoleData> GetSecretBossIRoleData();
        List<IRoleData> GetGuildBossIRoleData();
        List<IRoleData> GetWorldBossIRoleData();
        List<IRoleData> GetCoinMonsterIRoleData();
        List<IRoleData> GetExpMonsterIRoleData();
        List<IRoleData> GetGuildBattleEnemyIRoleData();
    }
    #endregion

    #region SkillType Definition

    #region The SkillTable types
    /// <summary>
    /// Exposed to Lua; Active is 0 and therefore the default.
    /// </summary>
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public enum SkillType
    {
        Active,
        Passive
    }
    #endregion

    #region The Skill Show types
    /// <summary>
    /// Explicit values 0 to 2, with ReceiveAll as the default.
    /// </summary>
    public enum TermsOfEntry
    {
        ReceiveAll = 0, ReceiveNone = 1, NeedPower = 2
    }
    #endregion

    #endregion

    #region StageState Definition
    /// <summary>
    /// Numbered 0 to 17 by position, with Normal as the default; most later entries come as a
    /// prepare state followed by its challenge state.
    /// </summary>
    public enum StageState
    {
        Normal,//战斗途中但不是boss 
        PrepairForBoss,//准备挑战boss
        ChallengeBoss,//挑战中的boss
        PrepairForDungeonBoss,//准备挑战副本boss
        ChallengeDungeonBoss,//挑战副本中的boss
        PrepairForPVPBoss,//准备PVPboss
        ChallengePVPBoss,//挑战PVP对手
        ChallengeSecret,//挑战秘境
        PrepairForEnterSecret,//准备进入秘境
        PrepairForQuitSecret,//准备退出秘境
        PrepairForInvade, //准备挑战侵略者
        ChallengeInvade,//挑战侵略着
        PrepaireForGuildBoss,//准备挑战工会Boss
        ChallengeGuildBoss,//挑战工会Boss
        PrepareForWorldBoss,//准备攻打世界boss
        ChanllengeWorldBoss,//攻打世界boss中
        PrepareForGuildBattle,//准备工会战
        ChanllengeGuildBattleBoss,//工会战中
    }
    #endregion

    #region Task Related Enums
    /// <summary>
    /// Values do not follow declaration order (Complete 1, Uncomplete 2, Received 3), so 0 names no
    /// state and sorting by value puts Complete first.
    /// </summary>
    public enum TaskCompleteType
    {
        Uncomplete = 2,
        Complete = 1,
        Received = 3,
    }

    /// <summary>
    /// Explicit values 1 to 22; IdPlaySdk at 21 is the only one without a description.
    /// </summary>
    public enum TaskType
    {
        LevelUp = 1,//等级提升
        FightPower = 2,//战力提高
        SkillLevel = 3,//技能提高
        SkillNum = 4,//技能解开
        PvpRank = 5,//达到竞技场级别
        ArtifactNum = 6,//穿戴神器
        GeniusNum = 7,//学习天赋
        GeniusLevel = 8,//天赋到达等级
        NormoalStage = 9,//通关普通关卡
        DungeonStage = 10,//通关地牢关卡
        MeltNum = 11,//熔炼魔石
        FastFight = 12,//极速战斗
        EquipLevel = 13,//穿戴等级装备
        RefineNum = 14,//命石次数
        DuelNum = 15,//斗武次数
        BuildEquipNum = 16,//铁匠铺制作装备次数
        PetNum = 17,//宠物到达阶数
        SecretStage = 18,//秘境吞噬次数
        CommonJewleLevel = 19,//普通宝石
        SuperJewelLevel = 20,//超级宝石
        IdPlaySdk = 21,
        BuyDiamond = 22,//七日购买
    }
    #endregion

    #region UpgradeType
    /// <summary>
    /// Reborn is 0 and Upgrade is 1.
    /// </summary>
    public enum UpgradeType
    {
        Reborn, Upgrade
    }
    #endregion

    #region UsedItemType
    public enum UsedItemType
    {
        /// <summary>
        /// Explicit values 0 to 7, so inserting a member does not renumber the rest.
        /// </summary>
        Gold = 0, Diamond = 1, Friend = 2, Fashion = 3, PetCoin = 4, GuildGold = 5, CourageEssence = 6, SoulCoin = 7
    }
    #endregion
}

namespace IxdeZo.DataInterface
{
    #region Monster Behavior Interface

        #region Data Interface
        /// <summary>
        /// Exposed to Lua; gives read-only movement, attack and skill data for one role and takes
        /// the RoleCpt references for itself and its enemy through the two setters.
        /// </summary>
        [XLua.LuaCallCSharp(XLua.GenFlag.No)]
        public interface IRoleBehaviorData
        {
            string RoleName { get; }
            RoleTypeEnum RoleType { get; }
            int RoleId { get; }
            float MoveSpeed { get; }
            float ModelRadius { get; }
            float ModelScale { get; }
            float AttackInterval { get; }
            bool IsCrit { get; }
            bool HasHitAoe { get; }
            float HitAoeRange { get; }
            List<IxdeZo.Skill.RoleSkillData> Skills { get; }
            bool ALive { get; }
            float HpRatio { get; }
            RoleFightMode FightMode { get; }
            float ShootRange { get; }

            void SetEnemy(IxdeZo.Role.RoleCpt enemyRoleCpt);
            void SetRoleCpt(IxdeZo.Role.RoleCpt selfRoleCpt);
        }
        #endregion

        #region Logic Interface

        /// <summary>
        /// Exposed to Lua; hands out IRoleBehaviorData for each kind of combatant and takes hit and
        /// skill messages for the numeric calculation.
        /// </summary>
        [XLua.LuaCallCSharp(XLua.GenFlag.No)]
        public interface IRoleManagerLogic
        {
            //拿到英雄信息
            IRoleBehaviorData GiveMeAHero();
            //拿到友方将领信息
            List<IRoleBehaviorData> GiveMeFriendHero();
            //拿到怪物信息
            List<IRoleBehaviorData> GiveMeSomeMonster();
            //拿到Boss怪物信息
            List<IRoleBehaviorData> GiveMeBoss();
            //拿到副本Boss信息
            List<IRoleBehaviorData> GiveMeDungeonBoss();
            //拿到PVP对手信息
            List<IRoleBehaviorData> GiveMePVPEnemey();

            List<IRoleBehaviorData> GiveMeGuildBattleEnemy();
            //拿到秘境怪物信息
            List<IRoleBehaviorData> GiveMeSomeSecretMonster();
            //拿到秘境Boss信息
            List<IRoleBehaviorData> GiveMeSecretBoss();
            //拿到工会Boss信息
            List<IRoleBehaviorData> GiveMeGuildBoss();
            //拿到世界boss信息
            List<IRoleBehaviorData> GiveMeWorldBoss();
            //拿到秘境 钱 怪
            List<IRoleBehaviorData> GiveMeCoinMonster();
            //拿到秘境 经验 怪
            List<IRoleBehaviorData> GiveMeExpMonster();

            //处理命中效果（数值计算）
            void ProcessHit(HitMessage hitMessage);
            //处理产生技能（数值计算）
            void ProcessSkillSelf(SkillMessage skillMessage);
            //处理技能命中（数值计算）
            void ProcessSkillHit(SkillMessage skillMessage);
        }
        #endregion

    #endregion

    #region Role Data Definition
    /// <summary>
    /// Exposed to Lua; close to IRoleBehaviorData, but its Skills list holds ISkillData,
    /// LifeBarScreenPos can be set, and it has no ModelScale, FightMode or ShootRange.
    /// </summary>
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public interface IUnitBehaviorData
    {
        string RoleName { get; }
        RoleTypeEnum RoleType { get; }
        int RoleId { get; }
        float MoveSpeed { get; }
        float ModelRadius { get; }
        float AttackInterval { get; }
        bool IsCrit { get; }
        bool HasHitAoe { get; }
        float HitAoeRange { get; }
        Vector2 LifeBarScreenPos { get; set; }

        //技能列表
        List<ISkillData> Skills { get; }
        //是存活
        bool ALive { get; }
        //血量百分比
        float HpRatio { get; }
        //设置敌人
        void SetEnemy(IxdeZo.Role.RoleCpt enemyRoleCpt);
        //设置角色的控制组件引用
        void SetRoleCpt(IxdeZo.Role.RoleCpt selfRoleCpt);
    }

    /// <summary>
    /// Exposed to Lua; a smaller form of IRoleManagerLogic that works with IUnitBehaviorData and
    /// offers only the hero and monster getters plus the three processing methods.
    /// </summary>
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public interface IUnitManagerLogic
    {
        //拿到英雄信息
        IUnitBehaviorData GiveMeAHero();
        //拿到怪物信息
        List<IUnitBehaviorData> GiveMeSomeMonster();
        //处理命中效果（数值计算）
        void ProcessHit(HitMessage hitMessage);
        //处理产生技能（数值计算）
        void ProcessSkillSelf(SkillMessage skillMessage);
        //处理技能命中（数值计算）
        void ProcessSkillHit(SkillMessage skillMessage);
    }

    /// <summary>
    /// Read-only role data: identity, model size, fight mode, the skill, pet, genius and jewel
    /// lists, and the combat stats.
    /// </summary>
    public interface IRoleData
    {
        //角色名称
        string RoleName { get; }
        //角色类型（敌我）
        RoleTypeEnum RoleType { get; }
        //移动速度
        float MoveSpeed { get; }
        //攻击间隔
        float AttackInterval { get; }
        //角色ID
        int RoleID { get; }
        //角色等级
        int RoleLevel { get; }
        //模型大小
        float ScaleValue { get; }
        //技能列表
        List<ISkillData> MySkillList { get; }
        //宠物列表
        List<IPetData> MyPetList { get; }
        //天赋列表
        List<IGeniusData> MyGeniusList { get; }
        //宝石列表
        List<JewelSkillInfo> MyJewelSkillList { get; }
        //角色模型高度
        float Height { get; }
        //角色模型半径
        float ColliderRadius { get; }
        //模型材质旋转角度
        int MaterialID { get; }
        //战斗方式
        RoleFightMode FightMode { get; }
        //射击范围
        float ShootRange { get; }
        /// <summary>
        /// 角色基础属性 SoulLords
        /// </summary>
        //最大生命值
        float MaxHP { get; }
        //攻击力
        float Attack { get; }
        DamageType DamageType { get; }
        //护甲
        float Armour { get; }
        //魔抗
        float MagicRes { get; }
        //闪避
        float Dodge { get; }
        //命中
        float Hit { get; }
        //坚韧
        float Tenacity { get; }
        //暴击
        float Crit { get; }
        //无视护甲
        float Arp { get; }
        //魔抗穿透
        float Mgp { get; }
    }

    /// <summary>
    /// Pairs a GeniusType with a name and a float value.
    /// </summary>
    public interface IGeniusData
    {
        GeniusType GeniusType { get; }
        string GeniusName { get; }
        float GeniusValue { get; }
    }

    /// <summary>
    /// Read-only pet data, including the pet's own ISkillData list.
    /// </summary>
    public interface IPetData
    {
        //宠物名称
        string PetName { get; }
        //宠物移动速度
        float MoveSpeed { get; }
        //宠物攻击间隔
        float SkillInterval { get; }
        //宠物ID
        int PetID { get; }
        //宠物模型
        string PetModelName { get; }
        //模型大小
        float ScaleValue { get; }
        //技能列表
        List<ISkillData> MySkillList { get; }
        //模型高度
        float Height { get; }
        //模型半径
        float ColliderRadius { get; }
        //材质旋转角度
        int MaterialID { get; }
    }

    /// <summary>
    /// Exposed to Lua; CallHelpers returns summoned roles through an out list, so every
    /// implementation must assign helpers before it returns.
    /// </summary>
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public interface IRoleLogic
    {
        //拿到英雄信息
        IRoleData GiveMeAHero();
        //拿到怪物信息
        List<IRoleData> GiveMeSomeMonster();
        //处理命中效果（数值计算）
        void ProcessHit(IRoleData roleFrom, ISkillData skillUsed, IRoleData roleTo, float attackPriority);
        //处理召唤物命中（召唤小怪物）
        void CallHelpers(IRoleData roleFrom, ISkillData skillUsed, out List<IRoleData> helpers);
    }

    /// <summary>
    /// Read-only skill data; SkillType is either Active or Passive.
    /// </summary>
    public interface ISkillData
    {
        //技能名字
        string SkillName { get; }
        //技能类型
        SkillType SkillType { get; }
        //技能特效
        RoleSkillEffect SkillEffect { get; }
        //技能ＩＤ
        int SkillID { get; }
        //技能冷却时间
        float SkillCD { get; }
        //技能持续时间
        float SkillLastTime { get; }
        //技能数值(伤害比倍数)
        float SkillValue { get; }
        //技能固定伤害
        float SkillFixDamage { get; }


    }
    #endregion
}

namespace IxdeZo.BulletTrack
{
    /// <summary>
    /// Normal is 1, Para 2 and Cor 3, so 0 names no bullet type.
    /// </summary>
    public enum SpecialBulletType
    { 
        Normal = 1, 
        Para= 2,
        Cor =3,
    }
}
