/*
 * Drives one clickable tile for a secret area: the area's icon and title, a lock showing the
 * opening level, pass tips, challenge progress and a hero-type spine figure. Awake resolves the
 * child widgets by name. SetThisInfo then stores the TeamSecretInfo, refreshes the display and
 * sets the tile's click handler, so RefreshUI and ChooseSecret need SetThisInfo to have run first.
 */
using UnityEngine;
using IxdeZo.Data;
using FensaVel.UI;

namespace IxdeZo.UI {
	public class SecretChooseItemUI : MonoBehaviour {
		#region UI层次
		UILabel label_areaTitle;
		GameObject lockItem;
		UILabel label_openLevel;
		GameObject tipsItem;
		UISprite tipsIcon;
		UILabel label_tips;
		GameObject challengeLayer;
		UILabel label_challengeLayer;
		Transform spine;
		#endregion

		#region 数据

		TeamSecretInfo thisSecretInfo;

		#endregion

		void Awake() {
			LoadContent();
		}

		// Use this for initialization
		void Start () {
			
		}
		
		// Update is called once per frame
		void Update () {
			
		}

		public void LoadContent() {
			label_areaTitle = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_areaTitle");

			lockItem = MMUIHelper.FindDeepChild(gameObject, "lockItem").gameObject;
			label_openLevel = MMUIHelper.FindDeepChild<UILabel>(lockItem, "label_openLevel");

			challengeLayer = MMUIHelper.FindDeepChild(gameObject, "challengeLayer").gameObject;
			label_challengeLayer = MMUIHelper.FindDeepChild<UILabel>(challengeLayer, "label_challengeLayer");
			spine = MMUIHelper.FindDeepChild(gameObject, "spine");

			tipsItem = MMUIHelper.FindDeepChild(gameObject, "tipsItem").gameObject;
			tipsIcon = MMUIHelper.FindDeepChild<UISprite>(tipsItem, "tipsIcon");
			label_tips = MMUIHelper.FindDeepChild<UILabel>(tipsItem, "label_tips");
		}

		public void SetThisInfo(TeamSecretInfo SecretInfo) {
			thisSecretInfo = SecretInfo;
			RefreshUI();

			// Assigning onClick replaces any earlier handler, so calling SetThisInfo again on the
			// same tile does not stack clicks.
			UIEventListener.Get(gameObject).onClick = ChooseSecret;
		}

		public void RefreshUI() {
			var icon = GetComponent<UISprite>();
			// The sprite name is built from the area ID, so ID 3 picks 5.6_fuben_3.
			string iconStr = "5.6_fuben_" + thisSecretInfo.ID;
			icon.spriteName = iconStr;

			label_areaTitle.text = thisSecretInfo.LocalTitle;

			// The tile is locked while the hero's level is below OpenLevel: level 29 against
			// OpenLevel 30 locks, and level 30 unlocks.
			bool isLock = User.Me.CurHero.CurLevel < thisSecretInfo.OpenLevel;
			label_openLevel.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_246", thisSecretInfo.OpenLevel);
			lockItem.SetActive(isLock);

			if (isLock) {
				tipsItem.SetActive(false);
			}
			else {
				tipsItem.SetActive(true);
				if (thisSecretInfo.HasAllPass) {
					tipsIcon.spriteName = "zhandou_6_4";
					label_tips.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_247", 1);
				}
				else {
					tipsIcon.spriteName = "zhandou_6_3";
					label_tips.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_248");
				}
			}

			// Layer 0 hides the progress and the spine child named h plus the hero type number.
			// Otherwise the progress shows only when the tile is unlocked.
			if (thisSecretInfo.CurrentLayer == 0) {
				challengeLayer.SetActive(false);
				MMUIHelper.FindDeepChild(spine.gameObject, "h" + (int)User.Me.CurHero.HeroType).gameObject.SetActive(false);
			}
			else {
				challengeLayer.SetActive(User.Me.CurHero.CurLevel >= thisSecretInfo.OpenLevel);
				MMUIHelper.FindDeepChild(spine.gameObject, "h" + (int)User.Me.CurHero.HeroType).gameObject.SetActive(true); 
			}
			label_challengeLayer.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_249", "[3fcbff]" + thisSecretInfo.CurrentLayer, thisSecretInfo.TotalLayer 
				+ "[-]");

		}

		public void ChooseSecret(GameObject btn) {
			// The lock is checked again here because a locked tile still receives clicks. Finished
			// areas are refused too, before SecretStageManager takes the choice.
			if (User.Me.CurHero.CurLevel < thisSecretInfo.OpenLevel) {
				MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_664"));
				return;
			}
			if (thisSecretInfo.IsFinished) {
				MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_665"));
				return;
			}

			SecretStageManager.Instance.ChooseSecret(thisSecretInfo);
		}

	}

}
