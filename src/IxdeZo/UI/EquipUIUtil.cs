/*
 * Static helpers, exposed to Lua by the attribute, that turn equipment and fashion data into
 * sprite names, localized slot names, colours and NGUI colour markup.
 */
using UnityEngine;
using System.Text;
using FensaVel.UI;
using IxdeZo.Data;
using XLua;


namespace IxdeZo.UI
{
	[LuaCallCSharp(GenFlag.No)]
	public class EquipUIUtil
	{
        public static string GetEquipSpriteName(EquipInfo equip)
        {
            // An equipment sprite is named by the item's ID as a decimal string.
            return equip.ID.ToString();
        }

        /// <summary>
        /// Builds prefix + numeric position + "_" + PosId. An Archer item with position value 2 and
        /// PosId 5 gives "h3_2_5". Any MatchedHeroType not listed leaves the prefix empty.
        /// </summary>
        public static string GetFashionSpriteName(FashionInfo fashion)
        {
            string str = string.Empty;
            switch(fashion.MatchedType)
            {
            case MatchedHeroType.Knight:
                str = "h1_";
                break;
            case MatchedHeroType.Warrior:
                str = "h2_";
                break;
            case MatchedHeroType.Archer:
                str = "h3_";
                break;
            case MatchedHeroType.Mage:
                str = "h4_";
                break;
            }

            return MMUIHelper.BuildString(new object[] { str, (int)fashion.FaPosition, "_", fashion.PosId });
            
        }

        /// <summary>
        /// Every fashion item uses the same frame, whatever its contents.
        /// </summary>
        public static string GetFashionFrameName(FashionInfo fashion)
        {
            return "kuang_5";
        }

        public static string GetEquipFrameSpriteName(EquipInfo equip)
        {
            // The frame name is "kuang_" plus the numeric EquipColor; a colour value of 3 gives
            // "kuang_3".
            return "kuang_" + (int)equip.EquipColor;
        }

		/// <summary>
		/// Positions not listed return the literal "error" instead of throwing.
		/// </summary>
		public static string GetEquipPosString(EquipInfo equip)
        {
            switch (equip.EquipPosition)
            {
                default:
                    return "error";   
                case EquipPos.Armour:
                    return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_25");
                case EquipPos.Boots:
                    return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_29");
                case EquipPos.Glove:
                    return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_28");
                case EquipPos.Helmet:
                    return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_24");
                case EquipPos.Necklace:
                    return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_30");
                case EquipPos.OHWeapon:
                    return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_27");
                case EquipPos.Ring:
                    return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_31");
                case EquipPos.Weapon:
                    return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_26");            
            }
		}

        /// <summary>
        /// As with equipment, an unlisted FashionPos returns "error".
        /// </summary>
        public static string GetFashionPosString(FashionInfo fashion)
        {
            switch (fashion.FaPosition)
            {
                default:
                    return "error";
                case FashionPos.Belt:
                    return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_35");
                case FashionPos.Bracer:
                    return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_34");
                case FashionPos.Helmet:
                    return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_24");
                case FashionPos.Mask:
                    return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_33");
                case FashionPos.Weapon:
                    return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_26");
                case FashionPos.Wing:
                    return LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_32");   
            }
        }


        /// <summary>
        /// Hex form of GetColorValue, so an unlisted colour gives the hex of an all-zero Color.
        /// </summary>
        public static string GetColorString(EquipColor color)
        {
            return MMUIHelper.RGB2Hex(GetColorValue(color));
        }

		
		/// <summary>
		/// Wraps the text as [hex]text[-]. In NGUI markup, [-] ends the colour and returns to the
		/// previous one.
		/// </summary>
		public static string GetColoredString(Color color,string baseString)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("[");
			sb.Append(MMUIHelper.RGB2Hex(color));
			sb.Append("]");
			sb.Append(baseString);
			sb.Append("[-]");
			return sb.ToString();
		}

        /// <summary>
        /// A colour not listed keeps the default Color, whose components are all zero.
        /// </summary>
        public static Color GetColorValue(EquipColor color)
        {
            Color c = new Color();
            switch (color)
            {
                case EquipColor.White:
                    c = new Color(0.9137255F, 0.91764706F, 0.92156863F);
					break;
                case EquipColor.Green:
                    c = new Color(0.3372549F, 1F, 0.20784314F);
					break;
                case EquipColor.Blue:
                    c = new Color(0.101960786F, 0.6745098F, 1F);
					break;
                case EquipColor.Purple:
                    c = new Color(1F, 0.15686275F, 0.9098039F);
					break;
                case EquipColor.Gold:
                    c = new Color(1F, 0.8F, 0.10980392F);
					break;
            }         
            return c;
        }
	}
	
}
