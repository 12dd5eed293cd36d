/*
 * Static helpers that build sprite names for gems from their effect type, level and gem type. The
 * names are used for gem icons, rarity frames and socket icons.
 */
using UnityEngine;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class JewelUIUtil
    {
        /// <summary>
        /// Joins the effect type's integer value and the level with an underscore. For example, an
        /// effect value of 2 at level 3 gives "2_3".
        /// </summary>
        public static string GetJewelSpriteName(JewelBaseInfo jewel)
        {
            string spriteName = string.Empty;
            if (jewel.ThisJewelType == JewelType.Common)
            {
                spriteName = (int)(jewel.JewelEffectlType) + "_" + jewel.Level;
            }
            else
            {
                spriteName = (int)(jewel.JewelEffectlType) + "_" + jewel.Level;
            }
            return spriteName;
        }

        /// <summary>
        /// Common gems share a frame between each pair of levels: (Level - 1) / 2 + 1, so levels 5
        /// and 6 both give "kuang_3". Other types use the level directly, so level 5 gives
        /// "kuang_5".
        /// </summary>
        public static string GetJewelFrameName(JewelBaseInfo jewel)
        {
            string frameName = "kuang";
            if (jewel.ThisJewelType == JewelType.Common)
            {
                int temp = (jewel.Level - 1) / 2 + 1;
                frameName = frameName + "_" + temp;
            }
            else
            {
                frameName = frameName + "_" + jewel.Level;
            }
            return frameName;
        }

        /// <summary>
        /// null gives the empty socket sprite. Otherwise the effect type picks the sprite. The
        /// Super check runs last, so a Super gem always gets its own socket sprite whatever its
        /// effect. An effect type not listed leaves the result as an empty string.
        /// </summary>
        public static string GetJewelslotName(JewelBaseInfo jewel)
        {
            string spriteName = string.Empty;
            if (jewel == null)
            {
                spriteName = "6.1_slot_0";
            }
            else
            {
                if (jewel.JewelEffectlType == JewelEffectType.Strength)
                {
                    spriteName = "6.1_slot_1";
                }
                if (jewel.JewelEffectlType == JewelEffectType.Agility)
                {
                    spriteName = "6.1_slot_2";
                }
                if (jewel.JewelEffectlType == JewelEffectType.Intelligence)
                {
                    spriteName = "6.1_slot_3";
                }
                if (jewel.JewelEffectlType == JewelEffectType.Spirit)
                {
                    spriteName = "6.1_slot_4";
                }
                if (jewel.JewelEffectlType == JewelEffectType.Stamina)
                {
                    spriteName = "6.1_slot_5";
                }
                if (jewel.JewelEffectlType == JewelEffectType.Luck)
                {
                    spriteName = "6.1_slot_6";
                }
                if (jewel.ThisJewelType == JewelType.Super)
                {
                    spriteName = "6.1_slot_7";
                }
            }
            return spriteName;
        }
    }
}
