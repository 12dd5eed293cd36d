/*
 * Declares the guider callback delegate and three enums: guide tags, guide trigger kinds and game
 * modules. None of these enums sets explicit values, so each member's number is its position
 * counting from zero.
 */
using System;
using UnityEngine;
using FensaVel.UI;
using IxdeZo.UI;
using FensaVel.Guider;
using FensaVel;

namespace FensaVel.Guider
{
    /// <summary>
    /// Takes the BaseGuider it reports on and returns nothing, so several handlers can be combined
    /// on one delegate.
    /// </summary>
    public delegate void GuiderEndDelegate(BaseGuider guider);

    //指引类型
    public enum GuiderTag
    {
        /// <summary>
        /// Welcome is 0, and inserting a member anywhere shifts every later value by one.
        /// </summary>
        Welcome,
        FastFight,
        Attribute,
        Refine,
        Skill,
        Genius,
        Dungeon,
        Artifact,
        Upgrade,
        Forge_Soft,
        Friend_Soft,
        Pvp_Soft,
        FastFight_Soft,
        ChallengeBoss_Soft,
        ChallengeBoss_Force,
        SkillGuider1,
        SkillGuider2,
        SkillGuider3,
        BetterEquip_Soft,
        Attri_Soft,
        Refine_Soft,
        Skill_Soft,
        Genius_Soft,
        Dungeon_Soft,
        Upgrade_Soft,
        FreeGenius_Soft,
        Team_Soft,
        UseSkill_Soft,
        AutoSkill_Soft,
        Pet_Soft,
        Genius_Soft2,
    }
    //引导步骤
    public enum GuiderType
    {
        FirstOpen,
        Soft,
        EventTrigger,
    }

    public enum ModuleEnum
    {
        FastFight,
        Attribute,
        Refine,
        Skill,
        Genius,
        PVP,
        Artifact,
        Upgrade,
        Team,
        PetCommon,
        PetRefine,
        PetWash,
        Guild,
        Adventure,
        WorldBoss,
    }
}
