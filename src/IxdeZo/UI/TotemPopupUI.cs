/*
 * Dialog for one totem. It shows the icon, name, level, current and next bonus, the material
 * owned, the cost of the next step and three pet slots. OnWindowOpen takes the TotemInfo from the
 * hash and redraws. IsRankLevel decides whether the next step is a rank-up or a level-up, and so
 * selects the material item and cost table in both RefreshUI and Upgrade. Pet changes arrive as
 * ChangeTotemPet on the Adventure channel and redraw the dialog. Closing broadcasts
 * RefreshCachedEvents on that same channel.
 */
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using IxdeZo.Data;
using FensaVel.UI;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

namespace IxdeZo.UI
{
	[XLua.LuaCallCSharp (XLua.GenFlag.No)]
	[XLua.Hotfix (XLua.HotfixFlag.Stateless)]
	public class TotemPopupUI : MMUIBaseWindow
	{
		UISprite _totemIcon;
		UILabel _label_totemName;
		UILabel _label_totemLevel;

		UILabel _curBonusDes;
		UILabel _label_curBonusValue;
		UILabel _label_nextBonus;

		UISprite _matIcon;
		GameObject _btn_upgrade;
 		UILabel _label_upgradeDes;
		UILabel _label_matNum;
		UILabel _label_costMatNum;

		GameObject _btn_close;

		TotemPetUI _totemPet1;
		TotemPetUI _totemPet2;
		TotemPetUI _totemPet3;

		TotemInfo _totemInfo;

		public TotemPopupUI ()
		{
		}

		public override void LoadContent ()
		{
			base.LoadContent ();

			_totemIcon = MMUIHelper.FindDeepChild <UISprite> (gameObject, "icon");
			_label_totemName = MMUIHelper.FindDeepChild <UILabel> (gameObject, "label_name");
			_label_totemLevel = MMUIHelper.FindDeepChild <UILabel> (gameObject, "label_level");

			_curBonusDes = MMUIHelper.FindDeepChild <UILabel> (gameObject, "curBonus");
			_label_curBonusValue = MMUIHelper.FindDeepChild <UILabel> (_curBonusDes.gameObject, "label_bonus");
			_label_nextBonus = MMUIHelper.FindDeepChild <UILabel> (gameObject, "label_nextBonus");

			_btn_upgrade = MMUIHelper.FindDeepChild (gameObject, "btn_upgrade").gameObject;
			_label_upgradeDes = MMUIHelper.FindDeepChild <UILabel> (_btn_upgrade, "titleLabel");
			_label_matNum = MMUIHelper.FindDeepChild <UILabel> (gameObject, "label_matNum");
			_label_costMatNum = MMUIHelper.FindDeepChild <UILabel> (_btn_upgrade, "label_costMatNum");
			_matIcon = MMUIHelper.FindDeepChild <UISprite> (gameObject, "itemIcon");

			_totemPet1 = MMUIHelper.FindDeepChild <TotemPetUI> (gameObject, "totemPet1");
			_totemPet2 = MMUIHelper.FindDeepChild <TotemPetUI> (gameObject, "totemPet2");
			_totemPet3 = MMUIHelper.FindDeepChild <TotemPetUI> (gameObject, "totemPet3");

			_btn_close = MMUIHelper.FindDeepChild (gameObject, "btn_close").gameObject;
		}

		public override void OnInitialize ()
		{
			base.OnInitialize ();

			UIEventListener.Get (_btn_close).onClick = Close;
			UIEventListener.Get (_btn_upgrade).onClick = Upgrade;
		}

		public override void OnWindowOpen (Hashtable hash, MMUIWindowInfo windowInfoData)
		{
			base.OnWindowOpen (hash, windowInfoData);

			// The hash must carry a TotemInfo under this key, because RefreshUI uses it without a
			// check.
			_totemInfo = hash ["TotemInfo"] as TotemInfo;

			RefreshUI ();
		}

		public override void InitEventListener ()
		{
			// Listens on the Adventure channel. Only the ChangeTotemPet key triggers a redraw.
			Singleton<MessageManager>.Instance.AddListener (DataEventHandler, "Adventure");
		}

		void DataEventHandler (string key, Hashtable hash)
		{
			if (key == "ChangeTotemPet") {
				RefreshUI ();
			}
		}

		void RefreshUI ()
		{
			// The icon name ends with the numeric value of GridType.
			_totemIcon.spriteName = "5.9_11_" + (int)_totemInfo.GridType;
			_label_totemName.text = _totemInfo.LocalTotemName;
			_label_totemLevel.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_73", _totemInfo.CurLevel);

			_curBonusDes.text = AdventureUtil.GetAttriBonusDes (_totemInfo);
			// Both bonus values use the current rank, and the next one only raises the level by
			// one. For example, at level 4 the dialog shows the bonuses for levels 4 and 5.
			_label_curBonusValue.text = _totemInfo.GetBonusAttri (_totemInfo.CurLevel, _totemInfo.CurRank).GetAttri (_totemInfo.BonusAttriType).ToString ();
			_label_nextBonus.text = _totemInfo.GetBonusAttri (_totemInfo.CurLevel + 1, _totemInfo.CurRank).GetAttri (_totemInfo.BonusAttriType).ToString ();

			// Rank steps take their cost from the rank-up table at CurRank, and level steps from
			// the level-up table at CurLevel. For example, at level 4 the cost shown is
			// TotemLevelUpCostInfo[4]. The owned count comes from the hero's ItemInfoList for the
			// matching item.
			if (_totemInfo.IsRankLevel) {
				_label_upgradeDes.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_74");
				_label_matNum.text = User.Me.CurHero.ItemInfoList [_totemInfo.RankUpItem].ToString ();
				_matIcon.spriteName = AdventureUtil.GetTotemMatSpriteName (_totemInfo.RankUpItem);
				_label_costMatNum.text = TotemManager.Instance.TotemRankUpCostInfo [_totemInfo.CurRank].ToString ();
			} else {
				_label_upgradeDes.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_75");
				_label_matNum.text = User.Me.CurHero.ItemInfoList [_totemInfo.LevelUpItem].ToString ();
				_matIcon.spriteName = AdventureUtil.GetTotemMatSpriteName (_totemInfo.LevelUpItem);
				_label_costMatNum.text = TotemManager.Instance.TotemLevelUpCostInfo [_totemInfo.CurLevel].ToString ();
			}

			// Pet slots are numbered 1 to 3 and are redrawn with the same totem on every refresh.
			_totemPet1.SetTotemInfo (_totemInfo, 1);
			_totemPet2.SetTotemInfo (_totemInfo, 2);
			_totemPet3.SetTotemInfo (_totemInfo, 3);
		}

		void Upgrade (GameObject btn)
		{
			// Repeats RefreshUI's branch and compares the owned material with the same cost entry.
			// On success the totem changes and the dialog redraws. Otherwise a short message names
			// the refusal.
			if (_totemInfo.IsRankLevel) {
				if ((int)User.Me.CurHero.ItemInfoList [_totemInfo.RankUpItem] >= TotemManager.Instance.TotemRankUpCostInfo [_totemInfo.CurRank]) {
					_totemInfo.RankUp ();
					RefreshUI ();
				} else {
					MessageHelper.ShowShortMessage (LocalizationHelper.FormatString ("LOCAL_TEXT_CS_490"));
				}
			} else {
				if ((int)User.Me.CurHero.ItemInfoList [_totemInfo.LevelUpItem] >= TotemManager.Instance.TotemLevelUpCostInfo [_totemInfo.CurLevel]) {
					// A level step also needs the totem to be below the hero's level. For example,
					// hero level 20 with totem level 20 is refused even when there is enough
					// material.
					if (_totemInfo.CurLevel >= User.Me.CurHero.CurLevel) {
						MessageHelper.ShowShortMessage (LocalizationHelper.FormatString ("LOCAL_TEXT_CS_491"));
					} else {
						_totemInfo.LevelUp ();
						RefreshUI ();
					}
				} else {
					MessageHelper.ShowShortMessage (LocalizationHelper.FormatString ("LOCAL_TEXT_CS_492"));
				}
			}
		}

		void Close (GameObject btn)
		{
			MMUIManager.Instance.CloseWindow ("TotemPopup");
			// Sent after closing, so Adventure listeners refresh their cached events with the
			// dialog already gone.
			Singleton<MessageManager>.Instance.CastEvent ("Adventure", "RefreshCachedEvents");
		}
	}
}
