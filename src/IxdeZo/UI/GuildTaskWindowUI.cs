/*
 * Shows the guild's three current tasks with their rewards, difficulty stars and progress, along
 * with the guild icon, the remaining daily task count, the refresh price and the guild gold.
 * LoadContent caches child objects by name. OnInitialize relies on those cached button fields when
 * it wires the click handlers and subscribes to the "Data" message channel. Each window open, each
 * matching message and each refresh click rebuilds the display through RefreshWindow.
 * RefreshWindow reads task slots 1 to 3 from GuildTaskManager and stores them in the task info
 * fields that the accept buttons act on.
 */
using UnityEngine;
using System;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
	public class GuildTaskWindowUI:MMUIBaseWindow
	{
		UISprite guildIcon;
		UILabel remainTaskTime;
		GameObject btn_help;
		GameObject btn_refreshTask;
		GameObject btn_refreshAll;
		GameObject btn_back;

		GameObject btn_guildGold;
		UILabel curGuildGold;

		GameObject task1;
		GameObject task2;
		GameObject task3;

		GameObject btn_task1;
		GameObject btn_task2;
		GameObject btn_task3;

		/// <summary>
		/// Snapshots of the slot data taken at the last RefreshWindow; the accept handlers act on
		/// these, so they only reflect the manager as of that redraw.
		/// </summary>
		GuildTaskInfo task1info;
		GuildTaskInfo task2info;
		GuildTaskInfo task3info;

		public GuildTaskWindowUI ()
		{
		}

		public override void OnInitialize ()
		{
			base.OnInitialize ();
			// Subscribes EventHandler to the "Data" channel, the same channel GuildTechItemUI
			// casts its click event on.
			Register ("Data");

			// The button fields must already be filled by LoadContent when this runs.
			UIEventListener.Get (btn_help).onClick = OnHelpButtonClick;
			UIEventListener.Get (btn_back).onClick = OnBackButtonClick;
			UIEventListener.Get (btn_refreshTask).onClick = OnRefreshButtonClick;
			UIEventListener.Get (btn_refreshAll).onClick = OnRefreshAllButtonClick;
			UIEventListener.Get (btn_task1).onClick = OnT1ButtonClick;
			UIEventListener.Get (btn_task2).onClick = OnT2ButtonClick;
			UIEventListener.Get (btn_task3).onClick = OnT3ButtonClick;
		}

		//each time open this window, we do it
		public override void OnWindowOpen (System.Collections.Hashtable hash, MMUIWindowInfo windowInfoData)
		{
			base.OnWindowOpen (hash, windowInfoData);
			// Redrawing on every open picks up task changes that happened while the window was
			// closed, because EventHandler ignores messages then.
			RefreshWindow ();
		}

		//do this once time.
		public override void LoadContent ()
		{
			guildIcon = MMUIHelper.FindDeepChild (gameObject, "guildIcon").gameObject.GetComponent<UISprite> ();
			// The remaining-task label is the child named "chanceCount".
			remainTaskTime = MMUIHelper.FindDeepChild (gameObject, "chanceCount").gameObject.GetComponent<UILabel> ();

			btn_help = MMUIHelper.FindDeepChild (gameObject, "btn_help").gameObject;
			btn_refreshTask = MMUIHelper.FindDeepChild (gameObject, "btn_refresh").gameObject;
			// The refresh-all button is the child named "btn_refresh (1)", kept apart from
			// "btn_refresh", which is used for the single refresh button.
			btn_refreshAll = MMUIHelper.FindDeepChild (gameObject, "btn_refresh (1)").gameObject;
			btn_back = MMUIHelper.FindDeepChild (gameObject, "btn_back").gameObject;

			btn_guildGold = MMUIHelper.FindDeepChild (gameObject, "btn_curGuildGold").gameObject;
			// FindChild looks only at direct children, so "goldLabel" must sit directly under the
			// gold button.
			curGuildGold = btn_guildGold.transform.FindChild ("goldLabel").gameObject.GetComponent<UILabel> ();

			task1 = MMUIHelper.FindDeepChild (gameObject, "Task1").gameObject;
			task2 = MMUIHelper.FindDeepChild (gameObject, "Task2").gameObject;
			task3 = MMUIHelper.FindDeepChild (gameObject, "Task3").gameObject;

			// Each panel's accept button is its direct child "btn_accept"; InitATask later maps
			// the panels named Task1 to Task3 onto these buttons.
			btn_task1 = task1.transform.FindChild ("btn_accept").gameObject;
			btn_task2 = task2.transform.FindChild ("btn_accept").gameObject;
			btn_task3 = task3.transform.FindChild ("btn_accept").gameObject;
		}

		public void Register (string type)
		{
			Singleton<MessageManager>.Instance.AddListener (EventHandler, type);
		}

		public void Obsolete ()
		{
		}

		/// <summary>
		/// Reacts only while the window object is active. Three keys trigger a full redraw.
		/// "GuildGold" updates just the gold label from hash["newValue"], and a hash without that
		/// key yields null and throws on ToString.
		/// </summary>
		public void EventHandler (string key, System.Collections.Hashtable hash)
		{
			if (gameObject.activeSelf) {
				if (key == "SetGuildTaskValue") {
					RefreshWindow ();
				} else if (key == "RefreshGuildData") {
					RefreshWindow ();
				}

				if (key == "GuildGold") {
					curGuildGold.text = hash ["newValue"].ToString ();
				}

				if (key == "ReceiveGuildTask") {
					RefreshWindow ();
				}
			}
		}

		void OnHelpButtonClick (GameObject btn)
		{
			MessageHelper.ShowNormalText (LocalizationHelper.FormatString ("LOCAL_TEXT_CS_610"), LocalizationHelper.FormatString("LOCAL_TEXT_CS_611"));
		}

		void OnBackButtonClick (GameObject btn)
		{
			Singleton<MMUIManager>.Instance.CloseWindow ("GuildTaskWindow");
			Singleton<MMUIManager>.Instance.OpenWindow ("GuildMainWindow");
		}

		/// <summary>
		/// The single refresh button calls RefreshAllTask and then redraws at once from whatever
		/// the manager holds right after that call.
		/// </summary>
		void OnRefreshButtonClick (GameObject btn)
		{
			Singleton<GuildTaskManager>.Instance.RefreshAllTask ();
			RefreshWindow ();
		}

		/// <summary>
		/// The refresh-all button calls AutoRefreshTask, then redraws the same way.
		/// </summary>
		void OnRefreshAllButtonClick (GameObject btn)
		{
			Singleton<GuildTaskManager>.Instance.AutoRefreshTask ();
			RefreshWindow ();
		}

		/// <summary>
		/// The handler does nothing before the first RefreshWindow has filled task1info. An
		/// unfinished task jumps to the place given by its TaskJumpKey, and a completed one is
		/// handed to FinishTask. Neither path redraws here, so the display waits for a later
		/// message or refresh.
		/// </summary>
		void OnT1ButtonClick (GameObject btn)
		{
			if (task1info == null)
				return;

			if (!task1info.IsCompleted) {
			
				JumpHelper.JumpTo (task1info.TaskJumpKey);
			} else {
				Singleton<GuildTaskManager>.Instance.FinishTask (task1info);
			}
		}

		void OnT2ButtonClick (GameObject btn)
		{
			if (task2info == null)
				return;
			
			if (!task2info.IsCompleted) {
				JumpHelper.JumpTo (task2info.TaskJumpKey);
			} else {
				Singleton<GuildTaskManager>.Instance.FinishTask (task2info);
			}
		}

		void OnT3ButtonClick (GameObject btn)
		{
			if (task3info == null)
				return;
		
			if (!task3info.IsCompleted) {
				JumpHelper.JumpTo (task3info.TaskJumpKey);
			} else {
				Singleton<GuildTaskManager>.Instance.FinishTask (task3info);
			}
		}

		/// <summary>
		/// Rebuilds all three panels from dictionary keys 1, 2 and 3, so those slots must be
		/// present. The task info fields are updated after each panel is drawn.
		/// </summary>
		void RefreshWindow ()
		{
			InitATask (task1, Singleton<GuildTaskManager>.Instance.CurrentGuildTaskDic [1]);
			task1info = Singleton<GuildTaskManager>.Instance.CurrentGuildTaskDic [1];
			InitATask (task2, Singleton<GuildTaskManager>.Instance.CurrentGuildTaskDic [2]);
			task2info = Singleton<GuildTaskManager>.Instance.CurrentGuildTaskDic [2];
			InitATask (task3, Singleton<GuildTaskManager>.Instance.CurrentGuildTaskDic [3]);
			task3info = Singleton<GuildTaskManager>.Instance.CurrentGuildTaskDic [3];

			// The icon sprite is the prefix plus the guild's icon ID, e.g. ID 4 gives "5.8_tb_4".
			guildIcon.spriteName = "5.8_tb_" + Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.BasicGuildData.GuildIconID;
			// Remaining count is daily allowance minus finished tasks, e.g. 5 allowed and 2
			// finished passes 3 and 5 to the format string.
			remainTaskTime.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_29", Singleton<GuildTaskManager>.Instance.GuildDailyTimes - Singleton<GuildTaskManager>.Instance.FinishedGuildTaskList.Count, Singleton<GuildTaskManager>.Instance.GuildDailyTimes);

			btn_refreshTask.transform.FindChild ("goldLabel").gameObject.GetComponent<UILabel> ().text = Singleton<GuildTaskManager>.Instance.GuildRefreshPrice.ToString ();
			// A price of zero replaces the number with a localized text.
			if (Singleton<GuildTaskManager>.Instance.GuildRefreshPrice == 0) {
				btn_refreshTask.transform.FindChild ("goldLabel").gameObject.GetComponent<UILabel> ().text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_114");
			}

			curGuildGold.text = Singleton<GuildDataManager>.Instance.MyGuildGoldNumber.ToString ();
		}

		/// <summary>
		/// Fills one task panel from data. RewardList needs at least two entries. A null reward, or
		/// a reward type the switch does not match, leaves that slot's name or icon from whatever
		/// the panel showed before, because panels are reused between refreshes.
		/// </summary>
		void InitATask (GameObject taskObj, GuildTaskInfo data)
		{
			taskObj.transform.FindChild ("info1").FindChild ("title").gameObject.GetComponent<UILabel> ().text = data.LocalName;
			taskObj.transform.FindChild ("info1").FindChild ("des").gameObject.GetComponent<UILabel> ().text = data.LocalDescription;

			UILabel rw1n = taskObj.transform.FindChild ("info1").FindChild ("p1").FindChild ("p1name").gameObject.GetComponent<UILabel> ();
			UILabel rw2n = taskObj.transform.FindChild ("info1").FindChild ("p2").FindChild ("p2name").gameObject.GetComponent<UILabel> ();

			UISprite rw1i = taskObj.transform.FindChild ("info1").FindChild ("p1").FindChild ("p1icon").gameObject.GetComponent<UISprite> ();
			UISprite rw2i = taskObj.transform.FindChild ("info1").FindChild ("p2").FindChild ("p2icon").gameObject.GetComponent<UISprite> ();

			UILabel rw1v = taskObj.transform.FindChild ("info1").FindChild ("p1").FindChild ("p1value").gameObject.GetComponent<UILabel> ();
			UILabel rw2v = taskObj.transform.FindChild ("info1").FindChild ("p2").FindChild ("p2value").gameObject.GetComponent<UILabel> ();

			GameObject star1 = taskObj.transform.FindChild ("star1").gameObject;
			GameObject star2 = taskObj.transform.FindChild ("star2").gameObject;
			GameObject star3 = taskObj.transform.FindChild ("star3").gameObject;

			if (data.RewardList [0] != null) {
				switch (data.RewardList [0].RewardType) {
				case CommonRewardType.GuildGold:
					rw1n.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_23");
					rw1i.spriteName = "ding_5_15";
					break;
				case CommonRewardType.Item:
					rw1n.text = data.RewardList [0].Item.LocalName;
					rw1i.spriteName = ItemUIUtil.GetItemSpriteName (data.RewardList [0].Item);
					break;
				case CommonRewardType.Gold:
					rw1n.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_7");
					rw1i.spriteName = "ding_5_1";
					break;
				default:
					break;
				}
				rw1v.text = data.RewardList [0].Value.ToString ();
			}

			if (data.RewardList [1] != null) {
				switch (data.RewardList [1].RewardType) {
				case CommonRewardType.GuildGold:
					rw2n.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_23");
					rw2i.spriteName = "ding_5_15";
					break;
				case CommonRewardType.Item:
					rw2n.text = data.RewardList [1].Item.LocalName;
					rw2i.spriteName = ItemUIUtil.GetItemSpriteName (data.RewardList [1].Item);
					break;
				case CommonRewardType.Gold:
					rw2n.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_7");
					rw2i.spriteName = "ding_5_1";
					break;
				default:
					break;
				}
				rw2v.text = data.RewardList [1].Value.ToString ();
			}

			star1.SetActive (false);
			star2.SetActive (false);
			star3.SetActive (false);

			// Level 1 shows one star and level 2 shows two. Any other value, including 0 or above
			// 3, shows all three.
			if (data.Level == 1) {
				star1.SetActive (true);
			} else if (data.Level == 2) {
				star1.SetActive (true);
				star2.SetActive (true);
			} else {
				star1.SetActive (true);
				star2.SetActive (true);
				star3.SetActive (true);
			}

			// Falls back to the window root if the panel's name matches none of Task1 to Task3.
			GameObject tb = gameObject;
			if (taskObj.name == "Task1") {
				tb = btn_task1;
			} else if (taskObj.name == "Task2") {
				tb = btn_task2;
			} else if (taskObj.name == "Task3") {
				tb = btn_task3;
			}

			if (data.IsCompleted) {
				TaskBtnFinishStatus (tb);
			} else {
				TaskBtnGotStatus (tb, data);
			}
		}

		/// <summary>
		/// Shows the "go" state with progress such as "3/10". The sprite and the UIButton normal
		/// sprite are both set so the button keeps the new look after hover or press.
		/// </summary>
		void TaskBtnGotStatus (GameObject btn, GuildTaskInfo data)
		{
			btn.transform.FindChild ("get").gameObject.SetActive (false);
			btn.transform.FindChild ("go").gameObject.SetActive (true);
			btn.transform.FindChild ("go").FindChild ("kuang").FindChild ("progressLabel").gameObject.GetComponent<UILabel> ().text = data.CurrentValue + "/" + data.TargetValue;
			btn.GetComponent<UISprite> ().spriteName = "4.1_button_1_1";
			btn.GetComponent<UIButton> ().normalSprite = "4.1_button_1_1";
		}

		/// <summary>
		/// Shows the "get" state for a completed task, with the second button sprite set on both
		/// components.
		/// </summary>
		void TaskBtnFinishStatus (GameObject btn)
		{
			btn.transform.FindChild ("get").gameObject.SetActive (true);
			btn.transform.FindChild ("go").gameObject.SetActive (false);
			btn.GetComponent<UISprite> ().spriteName = "4.1_button_1_2";
			btn.GetComponent<UIButton> ().normalSprite = "4.1_button_1_2";
		}
	}

}
