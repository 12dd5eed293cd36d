/*
 * Fills one reward slot from a CommonRewardData. Awake finds the child labels and sprites once.
 * SetReward stores the reward and calls RefreshUI, which switches on the reward type to choose the
 * icon sprite, the frame sprite and the label texts. Fixed currencies use hard-coded sprite names
 * and localized detail keys. Equip, Genius, Item, fashion, pet and jewel rewards get their sprites
 * and names from their own data or from UI helper classes. The detail label is optional in the
 * prefab and is written only when it was found.
 */
using UnityEngine;
using IxdeZo;
using IxdeZo.Data;

public class ActivityRewardItemUI : MonoBehaviour {

	UILabel label_name;
	UILabel label_detail;

	UISprite frame;

	/// <summary>
	/// Icon sprite; unlike the other widgets it sits on this object itself, not on a child.
	/// </summary>
	UISprite IconPic;

	/// <summary>
	/// Reward last passed to SetReward; RefreshUI reads it and fails with a null reference if
	/// called before SetReward.
	/// </summary>
	CommonRewardData thisReward;
	
	/// <summary>
	/// Looks children up by name anywhere under this object. label_detail may come back null, which
	/// RefreshUI allows for, while the other widgets are used without checks.
	/// </summary>
	void LoadContent() {
		label_name = FensaVel.UI.MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_name");
		frame = FensaVel.UI.MMUIHelper.FindDeepChild<UISprite>(gameObject, "frame");
		label_detail = FensaVel.UI.MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_detail");
		IconPic = GetComponent<UISprite>();
	}

	void Awake() {
		LoadContent();
	}

	/// <summary>
	/// Keeps the reward so RefreshUI can be called again later to redraw the same slot.
	/// </summary>
	public void SetReward(CommonRewardData reward) {
		thisReward = reward;
		RefreshUI();
	}

	public void RefreshUI() {
		// Reward types without a case leave every widget as it was.
		switch (thisReward.RewardType) {
		case CommonRewardType.Diamond:
			IconPic.spriteName = "dj_zs";
			label_name.text = "x"+thisReward.Value.ToString();
			// Diamond, Gold, Honour and GuildGold share frame kuang_3; VipValue and CourageEssence
			// use kuang_5.
			frame.spriteName = "kuang_3";
			
			if (label_detail != null) {
				label_detail.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_6");
			}
			break;
		case CommonRewardType.Gold:

			IconPic.spriteName = "dj_jb";
			label_name.text = "x"+thisReward.Value.ToString();
			frame.spriteName = "kuang_3";
			if (label_detail != null) {
				label_detail.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_7");
			}
			break;
		case CommonRewardType.Honour:
			IconPic.spriteName = "dj_ry";
			label_name.text = "x"+thisReward.Value.ToString();
			frame.spriteName = "kuang_3";
			if (label_detail != null) {
				label_detail.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_8");
			}
			break;
		case CommonRewardType.GuildGold:
			IconPic.spriteName = "dj_ghb";
			label_name.text = "x"+thisReward.Value.ToString();
			frame.spriteName = "kuang_3";
			// GuildGold sets no detail text, so any earlier text in label_detail stays.
			break;
		case CommonRewardType.VipValue:
			IconPic.spriteName = "dj_vip";
			label_name.text = "x"+thisReward.Value.ToString();
			frame.spriteName = "kuang_5";
			if (label_detail != null) {
				label_detail.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_9");
			}
			break;
		case CommonRewardType.CourageEssence:
			IconPic.spriteName = "5.10_dj_1";
			label_name.text = "x"+thisReward.Value.ToString();
			frame.spriteName = "kuang_5";
			if (label_detail != null) {
				label_detail.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_10");
			}
			break;
		case CommonRewardType.Equip:
			IconPic.spriteName = thisReward.Equip.ID.ToString();
			// The frame name is built from the equip colour's enum number; a colour whose value is
			// 3 gives kuang_3.
			frame.spriteName = "kuang_"+(int)thisReward.Equip.EquipColor;
			if (label_detail != null) {
				label_detail.text = thisReward.Equip.LocalName;
			}
			break;
		case CommonRewardType.Genius:
			IconPic.spriteName = GeniusUIUtil.GetGeniusIconSprite(thisReward.Genius);
			label_name.text = thisReward.Genius.LocalName+"x"+thisReward.Value.ToString();
			frame.spriteName = GeniusUIUtil.GetGeniusFrameSprite(thisReward.Genius);
			// Genius and GeniusFrag share the icon and frame lookups and differ only in the
			// fragTips child, hidden for a whole Genius and shown for a fragment. The child is
			// searched on each refresh and must exist, since the result is used without a null
			// check.
			FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "fragTips").gameObject.SetActive(false);
			if (label_detail != null) {
				label_detail.text = thisReward.Genius.LocalName;
			}
			break;
		case CommonRewardType.GeniusFrag:
			IconPic.spriteName = GeniusUIUtil.GetGeniusIconSprite(thisReward.Genius);
			label_name.text = thisReward.Genius.LocalName+"x"+thisReward.Value.ToString();
			frame.spriteName = GeniusUIUtil.GetGeniusFrameSprite(thisReward.Genius);
			FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "fragTips").gameObject.SetActive(true);
			if (label_detail != null) {
				label_detail.text = thisReward.Genius.LocalName;
			}
			break;
		case CommonRewardType.Item:
			IconPic.spriteName = IxdeZo.UI.ItemUIUtil.GetItemSpriteName(thisReward.Item);
			frame.spriteName = IxdeZo.UI.ItemUIUtil.GetItemFrameSpriteName(thisReward.Item);
			label_name.text = thisReward.Item.LocalName+"x"+thisReward.Value.ToString();
			if (label_detail != null) {
				label_detail.text = thisReward.Item.LocalName;
			}
			break;
		case CommonRewardType.Fashion:
			IconPic.spriteName = IxdeZo.UI.EquipUIUtil.GetFashionSpriteName(thisReward.fashion);
			frame.spriteName = IxdeZo.UI.EquipUIUtil.GetFashionFrameName(thisReward.fashion);
			label_name.text = thisReward.fashion.LocalName+"x"+thisReward.Value.ToString();
			if (label_detail != null) {
				label_detail.text = thisReward.fashion.LocalName;
			}
			break;
		case CommonRewardType.FashionReward:
			// FashionReward carries only a reward id, so the matching FashionInfo is fetched from
			// FashionManager before the same fashion helpers are used as in the Fashion case.
			FashionInfo fashionReward = Singleton<FashionManager>.Instance.GetFashionByRewardId(thisReward.FashionReward.RewardId);
			IconPic.spriteName = IxdeZo.UI.EquipUIUtil.GetFashionSpriteName(fashionReward);
			frame.spriteName = IxdeZo.UI.EquipUIUtil.GetFashionFrameName(fashionReward);
			label_name.text = fashionReward.LocalName+"x"+thisReward.Value.ToString();
			if (label_detail != null) {
				label_detail.text = fashionReward.LocalName;
			}
			break;
		case CommonRewardType.Melten:
			// Melten sets no frame sprite, so the frame keeps whatever name it had.
			IconPic.spriteName = "dj_rlz";
			label_name.text = "x"+thisReward.Value.ToString();
			if (label_detail != null) {
				label_detail.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_11");
			}
			break;
		case CommonRewardType.PetFrag:
			IconPic.spriteName = PetUIUtil.GetPetIconName(thisReward.pet);
			label_name.text = thisReward.pet.LocalName+"x"+thisReward.Value.ToString();
			frame.spriteName = PetUIUtil.GetPetFrameName(thisReward.pet);
			// Pet fragments show fragTips and whole pets hide it, as in the Genius cases.
			FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "fragTips").gameObject.SetActive(true);
			if (label_detail != null) {
				label_detail.text = thisReward.pet.LocalName;
			}
			break;
		case CommonRewardType.Pet:
			IconPic.spriteName = PetUIUtil.GetPetIconName(thisReward.pet);
			label_name.text = thisReward.pet.LocalName+"x"+thisReward.Value.ToString();
			frame.spriteName = PetUIUtil.GetPetFrameName(thisReward.pet);
			FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "fragTips").gameObject.SetActive(false);
			if (label_detail != null) {
				label_detail.text = thisReward.pet.LocalName;
			}
			break;
		case CommonRewardType.Jewel:
			IconPic.spriteName = IxdeZo.UI.JewelUIUtil.GetJewelSpriteName(thisReward.jewel);
			label_name.text = thisReward.jewel.LocalName+"x"+thisReward.Value.ToString();
			frame.spriteName = IxdeZo.UI.JewelUIUtil.GetJewelFrameName(thisReward.jewel);
			if (label_detail != null) {
				label_detail.text = thisReward.jewel.LocalName;
			}
			break;
		}
		label_name.text = "x"+thisReward.Value.ToString();
	}
}
