/*
 * Turns the two attribute enums into display text for the UI. Each listed enum value maps to its
 * own fixed localization key, which is passed to LocalizationHelper.FormatString. Any value
 * outside the listed cases falls to the default branch and returns the literal "error" rather than
 * throwing. The class carries xLua's LuaCallCSharp attribute with GenFlag.No.
 */
using XLua;
using IxdeZo;
using IxdeZo.Data;

[LuaCallCSharp(XLua.GenFlag.No)]
public class AttributeUIUtil
{
    /// <summary>
    /// Covers the six listed FLAttri values. Each key is formatted with no extra arguments, so the
    /// result is whatever the localization table holds for that key.
    /// </summary>
    public static string GetFLAttriString(FLAttri attri)
    {
        switch (attri)
        {
            case FLAttri.Intelligence: return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_8");
            case FLAttri.Agility: return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_7");
            case FLAttri.Luck: return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_11");
            case FLAttri.Spirit: return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_9");
            case FLAttri.Stamina: return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_10");
            case FLAttri.Strength: return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_6");
            default: return "error";
        }
    }

    /// <summary>
    /// Follows the same pattern for the twelve listed SLAttri cases. An unlisted value, such as a
    /// cast integer with no matching member, returns "error".
    /// </summary>
    public static string GetSLAttriString(SLAttri attri)
    {
        switch (attri)
        {
            case SLAttri.Armour: return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_16");
            case SLAttri.Arp: return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_21");
            case SLAttri.AttackSpeed: return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_23");
            case SLAttri.Critical: return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_15");
            case SLAttri.Dodge: return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_18");
            case SLAttri.Hit: return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_19");
            case SLAttri.HP: return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_12");
            case SLAttri.MagAttack: return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_14");
            case SLAttri.MagicRes: return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_17");
            case SLAttri.Mgp: return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_22");
            case SLAttri.PhyAttack: return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_13");
            case SLAttri.Tenacity: return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_20");
            default: return "error";
        }
    }
}
