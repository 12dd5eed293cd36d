/*
 * Shows one artifact of the current hero at a time: its sprite, its name, the refine level of
 * eight equipment slots and four bonus tiers drawn by AttriBonusItemUI. OnWindowOpen takes the
 * artifact from the hash and places the index at the last entry of the hero's ArtifactList. The
 * left and right buttons step curIndex through that list and redraw. The window listens on the
 * Data channel and redraws on activation or refine messages, so the activate button only calls
 * into the artifact and relies on that message for the redraw.
 */
using System;
using System.Collections;
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
	public class ArtifactWindowUI : MMUIBaseWindow
	{
		AttriBonusItemUI attriBonus1;
		AttriBonusItemUI attriBonus2;
		AttriBonusItemUI attriBonus3;
		AttriBonusItemUI attriBonus4;

		UISprite artifactModel;

		UILabel label_name;

		UILabel label_helmet;
		UILabel label_armour;
		UILabel label_weapon;
		UILabel label_ohWeapon;
		UILabel label_gloves;
		UILabel label_boots;
		UILabel label_ring;
		UILabel label_necklace;

		GameObject btn_activate;
		GameObject btn_back;
		GameObject btn_rule;
		GameObject btn_left;
		GameObject btn_right;

		/// <summary>
		/// curIndex points into User.Me.CurHero.ArtifactList. maxIndex is that list's last valid
		/// index, read once at window open, so the list's size is not re-read while browsing.
		/// </summary>
		ArtifactInfo thisArtifactInfo;
		int curIndex = 0;
		int maxIndex = 0;

		public void Register (string type)
		{
			Singleton<MessageManager>.Instance.AddListener (EventHandler, type);
		}

		public void Obsolete ()
		{
		}

		/// <summary>
		/// Messages are ignored while the window is hidden. The next open redraws anyway, so
		/// nothing is lost.
		/// </summary>
		public void EventHandler (string key, Hashtable hash)
		{
			if (!gameObject.activeSelf) {
				return;
			}
			if (key == "ArtifactActivate") {
				RefreshWindowUI ();
			} else if (key == "Refine") {
				RefreshWindowUI ();
			}
		}

		public override void LoadContent ()
		{
			base.LoadContent ();

			GameObject modelDisplay = MMUIHelper.FindDeepChild (gameObject, "modelDisplay").gameObject;
			artifactModel = MMUIHelper.FindDeepChild <UISprite> (modelDisplay, "model");
			btn_left = MMUIHelper.FindDeepChild (modelDisplay, "btn_left").gameObject;
			btn_right = MMUIHelper.FindDeepChild (modelDisplay, "btn_right").gameObject;

			GameObject contentBg = MMUIHelper.FindDeepChild (gameObject, "contentBg").gameObject;

			attriBonus1 = MMUIHelper.FindDeepChild <AttriBonusItemUI> (contentBg, "attriBonus1");
			attriBonus2 = MMUIHelper.FindDeepChild <AttriBonusItemUI> (contentBg, "attriBonus2");
			attriBonus3 = MMUIHelper.FindDeepChild <AttriBonusItemUI> (contentBg, "attriBonus3");
			attriBonus4 = MMUIHelper.FindDeepChild <AttriBonusItemUI> (contentBg, "attriBonus4");

			label_name = MMUIHelper.FindDeepChild <UILabel> (contentBg, "label_name");

			GameObject refineInfo = MMUIHelper.FindDeepChild (contentBg, "refineInfo").gameObject;

			label_helmet = MMUIHelper.FindDeepChild <UILabel> (refineInfo, "label_helmet");

			label_armour = MMUIHelper.FindDeepChild <UILabel> (refineInfo, "label_armour");

			label_weapon = MMUIHelper.FindDeepChild <UILabel> (refineInfo, "label_weapon");

			label_ohWeapon = MMUIHelper.FindDeepChild <UILabel> (refineInfo, "label_ohWeapon");

			label_gloves = MMUIHelper.FindDeepChild <UILabel> (refineInfo, "label_gloves");

			label_boots = MMUIHelper.FindDeepChild <UILabel> (refineInfo, "label_boots");

			label_ring = MMUIHelper.FindDeepChild <UILabel> (refineInfo, "label_ring");

			label_necklace = MMUIHelper.FindDeepChild <UILabel> (refineInfo, "label_necklace");

			GameObject bottomButtons = MMUIHelper.FindDeepChild (gameObject, "bottomButtons").gameObject;
			btn_activate = MMUIHelper.FindDeepChild (bottomButtons, "btn_activate").gameObject;
			btn_back = MMUIHelper.FindDeepChild (bottomButtons, "btn_back").gameObject;
			btn_rule = MMUIHelper.FindDeepChild (bottomButtons, "btn_rule").gameObject;
		}

		public override void OnInitialize ()
		{
			base.OnInitialize ();

			UIEventListener.Get (btn_activate).onClick = ActivateAttri;
			UIEventListener.Get (btn_back).onClick = BackToLastPage;
			UIEventListener.Get (btn_rule).onClick = OpenRulePage;
			UIEventListener.Get (btn_right).onClick = GotoNextArtifact;
			UIEventListener.Get (btn_left).onClick = GotoLastArtifact;

			// Subscribes to the Data channel. EventHandler picks out the ArtifactActivate and
			// Refine keys and ignores all others.
			Register ("Data");
		}

		public override void OnDestroy ()
		{
			base.OnDestroy ();
		}

		public override void OnWindowOpen (Hashtable hash, MMUIWindowInfo windowInfoData)
		{
			base.OnWindowOpen (hash, windowInfoData);

			// Without an ArtifactInfo entry nothing is redrawn, and the previous artifact, indices
			// and arrows stay as they were.
			if (hash.ContainsKey ("ArtifactInfo")) {
				thisArtifactInfo = hash ["ArtifactInfo"] as ArtifactInfo;

				// Both indices start at the list's last entry. For example, three artifacts give 2
				// and 2, which shows the left arrow and hides the right one. An empty list gives
				// -1 for both, so neither step handler moves.
				maxIndex = User.Me.CurHero.ArtifactList.Count - 1;

				curIndex = User.Me.CurHero.ArtifactList.Count - 1;

				RefreshWindowUI ();
				UpdateBtnState ();
			}
		}

		void RefreshWindowUI ()
		{
			// Reads live refine data from the current hero on every call, so this method serves
			// both opening and the message handler.
			artifactModel.spriteName = ArtifactUIUtil.GetArtifactSpriteName (thisArtifactInfo);

			label_name.text = thisArtifactInfo.LocalName;

			// Each slot shows its current refine level after a plus sign, for example level 7
			// gives "+7". Every one of the eight slots must have an entry in PosRefineData.
			label_helmet.text = "+" + User.Me.CurHero.PosRefineData [EquipPos.Helmet].CurLevel;
			label_armour.text = "+" + User.Me.CurHero.PosRefineData [EquipPos.Armour].CurLevel;
			label_weapon.text = "+" + User.Me.CurHero.PosRefineData [EquipPos.Weapon].CurLevel;
			label_ohWeapon.text = "+" + User.Me.CurHero.PosRefineData [EquipPos.OHWeapon].CurLevel;
			label_gloves.text = "+" + User.Me.CurHero.PosRefineData [EquipPos.Glove].CurLevel;
			label_boots.text = "+" + User.Me.CurHero.PosRefineData [EquipPos.Boots].CurLevel;
			label_ring.text = "+" + User.Me.CurHero.PosRefineData [EquipPos.Ring].CurLevel;
			label_necklace.text = "+" + User.Me.CurHero.PosRefineData [EquipPos.Necklace].CurLevel;

			// Tiers are numbered 1 to 4. Each row uses its number to index the artifact's tier
			// collections.
			attriBonus1.SetAttriData (thisArtifactInfo, 1);
			attriBonus2.SetAttriData (thisArtifactInfo, 2);
			attriBonus3.SetAttriData (thisArtifactInfo, 3);
			attriBonus4.SetAttriData (thisArtifactInfo, 4);
		}

		void UpdateBtnState ()
		{
			// Hides the arrow that would step past an end of the list. With a single artifact both
			// arrows are hidden, since 0 equals maxIndex.
			if (curIndex == 0) {
				btn_left.SetActive (false);
			} else {
				btn_left.SetActive (true);
			}
			if (curIndex == maxIndex) {
				btn_right.SetActive (false);
			} else {
				btn_right.SetActive (true);
			}
		}

		void ActivateAttri (GameObject button)
		{
			// No redraw happens here. The view changes only when EventHandler receives
			// ArtifactActivate or Refine.
			thisArtifactInfo.ActivateAttribute ();
		}

		void BackToLastPage (GameObject button)
		{
			// Only opens the hero detail window. This window is not closed here.
			MMUIManager.Instance.OpenWindow ("HeroDetailWindow");
		}

		void OpenRulePage (GameObject button)
		{
			MMUIManager.Instance.OpenWindow ("ArtifactRulePopup");
		}

		void GotoNextArtifact (GameObject button)
		{
			// The bound check keeps the index inside the list. For example, stepping from index 1
			// to 2 of three artifacts then hides the right arrow.
			if (curIndex < maxIndex) {
				curIndex++;
				thisArtifactInfo = User.Me.CurHero.ArtifactList [curIndex];
				RefreshWindowUI ();
				UpdateBtnState ();
			}
		}

		void GotoLastArtifact (GameObject button)
		{
			if (curIndex > 0) {
				curIndex--;
				thisArtifactInfo = User.Me.CurHero.ArtifactList [curIndex];
				RefreshWindowUI ();
				UpdateBtnState ();
			}
		}
	}
}
