/*
 * Declares UI enums for page tabs, chat input mode, pet-open kind and quality level, each numbered
 * by position from zero.
 */
using UnityEngine;

namespace IxdeZo.UI
{
    public enum PageType
    {
        LevelUp = 0,
        SkillUp,
        Refine,
        Wash,
    }

    public enum ChatMode
    {
        Text,
        Voice,
    }

    public enum OpenType
    {
        PetEgg,//宠物召唤宠物蛋
        PetGift,//宠物宠物礼包
    }

    public enum QualityLevelType
    {
        Low,
        Common,
        Superior,
    }
}
