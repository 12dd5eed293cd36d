/*
 * Displays one totem's icon, name with level, current attribute bonus and pet bonus rate. The
 * sprite and labels are found in Awake, so SetTotemInfo relies on Awake having already run.
 */
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;
using XLua;

namespace IxdeZo.UI
{
	[LuaCallCSharp, XLua.Hotfix(HotfixFlag.Stateless)]
	public class TotemItemUI : MonoBehaviour
	{
		private UISprite _icon;

		private UILabel _label_name;

		private UILabel _label_bonus;

		private UILabel _label_petBonus;

		private TotemInfo _totem;

		private void Awake()
		{
			this.LoadContent();
		}

		private void LoadContent()
		{
			this._icon = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "icon");
			this._label_name = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_name");
			this._label_bonus = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_bonus");
			this._label_petBonus = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_petBonus");
		}

		public void SetTotemInfo(TotemInfo totem)
		{
			this._totem = totem;
			// The sprite name ends in the numeric value of the totem's grid type.
			this._icon.spriteName = "5.9_11_" + (int)this._totem.GridType;
			this._label_name.text = this._totem.LocalTotemName + "  Lv." + this._totem.CurLevel;
			// The attribute value and its suffix string are joined first, then passed as the
			// single format argument.
			this._label_bonus.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_68", new object[]
			{
				this._totem.GetCurBonusAttri().GetAttri(this._totem.BonusAttriType) + AttributeUIUtil.GetSLAttriString(this._totem.BonusAttriType)
			});
			this._label_petBonus.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_69", new object[]
			{
				this._totem.GetPetBonusRate()
			});
		}
	}
}
