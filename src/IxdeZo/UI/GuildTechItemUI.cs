/*
 * Displays one guild tech entry and reports clicks on it. Awake caches the child objects and wires
 * the click. InitThisItem sets the frame, icon, labels, lock and purchase mask from the given data
 * and keeps that data. A click broadcasts the kept data on the "Data" channel under
 * "ChooseAnTech". ShineK and FadeK toggle the selection highlight.
 */
using UnityEngine;
using IxdeZo.Data;
using FensaVel.UI;

/// <summary>
/// Guild tech item UI.
/// </summary>

namespace IxdeZo.UI
{
	public class GuildTechItemUI : MonoBehaviour
	{
		GameObject Kline;
		GameObject mask;
		GameObject lockobj;
		UILabel locklabel;
		UILabel levellabel;

		GameObject shineK;

		public GuildTechItemData thisData;

		void LoadContent ()
		{
			shineK = MMUIHelper.FindDeepChild (gameObject, "shineK").gameObject;
			Kline = MMUIHelper.FindDeepChild (gameObject, "selectedK").gameObject;
			mask = MMUIHelper.FindDeepChild (gameObject, "mask").gameObject;
			lockobj = MMUIHelper.FindDeepChild (gameObject, "lock").gameObject;
			locklabel = MMUIHelper.FindDeepChild (gameObject, "locklabel").gameObject.GetComponent<UILabel> ();
			levellabel = MMUIHelper.FindDeepChild (gameObject, "levellabel").gameObject.GetComponent<UILabel> ();
		}

		void Awake ()
		{
			LoadContent ();
			UIEventListener.Get (gameObject).onClick = OnThisItemClick;
		}

		/// <summary>
		/// Frame tiers: levels below 4 use kuang_2, 4 to 6 use kuang_3, and 7 or more use kuang_4.
		/// The icon is "kj_1_" plus the level for HitPoint bonuses and "kj_2_" otherwise, e.g. a
		/// level 3 HitPoint tech shows "kj_1_3", so a sprite must exist for each level.
		/// </summary>
		public void InitThisItem (GuildTechItemData data)
		{
			// k line
			if (data.techLevel < 4) {
				Kline.GetComponent<UISprite> ().spriteName = "kuang_2";
			} else if (data.techLevel < 7) {
				Kline.GetComponent<UISprite> ().spriteName = "kuang_3";
			} else {
				Kline.GetComponent<UISprite> ().spriteName = "kuang_4";
			}

			//select
			shineK.SetActive (false);

			//icon
			if (data.bonusType == GuildTechBonusType.HitPoint) {
				GetComponent<UISprite> ().spriteName = "kj_1_" + data.techLevel;
			} else {
				GetComponent<UISprite> ().spriteName = "kj_2_" + data.techLevel;
			}

			// label
			locklabel.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_176",data.techLevel.ToString());
			levellabel.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_117", data.techLevel.ToString ());

			// mask
			lockobj.SetActive (false);
			levellabel.gameObject.SetActive (true);
			// A tech whose level is above the guild's level shows the lock instead of the level
			// label.
			if (data.techLevel > Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.BasicGuildData.GuildLevel) {
				lockobj.SetActive (true);
				levellabel.gameObject.SetActive (false);
			}

			//mask		
			mask.SetActive (true);
			// The mask stays visible unless the tech is purchased.
			if (data.isPurchased) {
				mask.SetActive (false);
			}

			//set data no mater whether
			thisData = data;
		}

		/// <summary>
		/// Sends the data from the last InitThisItem; it is null if InitThisItem has not been
		/// called yet.
		/// </summary>
		void OnThisItemClick (GameObject btn)
		{
			// broadcast event and let window to deal
			Singleton<MessageManager>.Instance.CastEvent ("Data", 1, thisData, "ChooseAnTech");
		}

		public void ShineK ()
		{
			shineK.SetActive (true);
		}

		public void FadeK ()
		{
			shineK.SetActive (false);
		}
	}
}
