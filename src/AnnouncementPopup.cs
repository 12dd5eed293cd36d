/*
 * Shows the announcement title and content held by AnnouncementManager and, when dismissed, queues
 * the popups that follow it. The confirm button is wired to ClosePage, and each opening redraws
 * the labels from the manager.
 */
using System.Collections;
using IxdeZo;
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;

public class AnnouncementPopup : MMUIBaseWindow
{
	GameObject btn_confirm;
	UILabel label_annnouceTitle;
	UILabel label_announceContent;

	public override void LoadContent ()
	{
		btn_confirm = MMUIHelper.FindDeepChild (gameObject, "btn_confirm").gameObject;
		label_annnouceTitle = MMUIHelper.FindDeepChild <UILabel> (gameObject, "label_annnouceTitle");
		label_announceContent = MMUIHelper.FindDeepChild <UILabel> (gameObject, "label_announceContent");
	}

	public override void OnInitialize ()
	{
		base.OnInitialize ();
		UIEventListener.Get (btn_confirm).onClick = ClosePage;
	}

	public override void OnWindowOpen (Hashtable hash, MMUIWindowInfo windowInfoData)
	{
		base.OnWindowOpen (hash, windowInfoData);
		RefreshUI ();
	}

	public void ClosePage (GameObject btn)
	{
		// The activity popup is queued first, then the upgrade queue when OnReborn is set, then
		// the offline bonus popup. The window closes itself only after all of these are queued.
		MMUIManager.Instance.EnqueueNewPopup ("EDActivityPopup", null);

		if (UpgradeManager.Instance.OnReborn) {
			UpgradeManager.Instance.AddQueue ();
		}

		// The offline bonus is offered only when it is cached and lasts at least one minute. For
		// example, totalMin 0.5 queues nothing.
		if (OfflineBonusManager.Instance.CachedOfflineBonus != null && OfflineBonusManager.Instance.CachedOfflineBonus.totalMin >= 1f) {
			MMUIManager.Instance.EnqueueNewPopup ("OfflineBonusPopup", MMUIHelper.Hash (new object[] {
					"BonusData", OfflineBonusManager.Instance.CachedOfflineBonus,
					"Title", LocalizationHelper.FormatString ("LOCAL_CS_TEXT_OLD_94"),
				}));
		}


		MMUIManager.Instance.CloseWindow("AnnouncementPopup");
	}

	public void RefreshUI ()
	{
		label_annnouceTitle.text = AnnouncementManager.Instance.AnnouncementTitle;
		label_announceContent.text = AnnouncementManager.Instance.AnnouncementContent;
	}

}
