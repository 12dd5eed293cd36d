/*
 * Drives a seven-day activity window made of day buttons, two toggles, a progress bar out of 100,
 * a collect-all button and a countdown. The Normal toggle lists the chosen day's tasks and the
 * Daily toggle shows one per-day entry. Two fields drive the views: day (0 until a button is first
 * chosen) and CurrentType, both read by RefreshActivity, RefreshLabel and RefreshNew. OnWindowOpen
 * numbers the buttons, resets the type to Normal and calls RefreshUI, which re-selects a day
 * through ChooseButton. "ReceiveSevenDay" and "PurchaseSevenDaily" messages re-run RefreshUI and
 * RefreshNew while the window is active, and Update redraws the countdown every frame.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using FensaVel.UI;
using IxdeZo;
using IxdeZo.Data;
using IxdeZo.UI;

namespace IxdeZo.UI
{
		public class EDSevenDayPopup : FensaVel.UI.MMUIBaseWindow	
		{
				private LoopScrollView contentPanel;
				/// <summary>
				/// Maps days 1 to 7 to localized tab titles and is filled in OnInitialize.
				/// RefreshLabel indexes it with day, so day must be between 1 and 7 by then.
				/// </summary>
				private Dictionary<int, string> ActivityDic = new Dictionary<int, string>();
				private GameObject contentBg;
				private GameObject btn_close;
				[SerializeField]
				private GameObject[] buttons;
				private GameObject genius;
				private UISprite fill;
				private UILabel label_get;
				private GameObject btn_get;
				private UILabel label_timeCount;
				private UILabel label_leftCount;
				private GameObject leftCount;
				private GameObject emptyPage;
				private GameObject toggle1;
				private GameObject toggle2;
				private GameObject toggle1_new;
				private GameObject toggle2_new;
				private UILabel label_toggle1;
				private UILabel label_toggle2;
				/// <summary>
				/// Normal lists the day's tasks and Daily lists the single per-day entry.
				/// ChooseToggle switches it, and OnWindowOpen resets it to Normal.
				/// </summary>
				private SevenPageType CurrentType;
				/// <summary>
				/// Starts at 0, which RefreshUI treats as the first button. The field is not reset
				/// on reopen, so the last chosen day is restored.
				/// </summary>
				private int day;
				
				/// <summary>
				/// Subscribes EventHandler with MessageManager for the given message type.
				/// OnInitialize registers "Data".
				/// </summary>
				public void Register(string type)
				{
						Singleton<MessageManager>.Instance.AddListener (EventHandler, type);	

				}
				
				public void Obsolete()
				{

				}

				/// <summary>
				/// Only two keys trigger a refresh, and only while the window object is active. An
				/// inactive window catches up on its next open, since OnWindowOpen calls RefreshUI.
				/// </summary>
				public void EventHandler(string key,System.Collections.Hashtable hash)
				{
						if(key=="ReceiveSevenDay"||key=="PurchaseSevenDaily")
						{
								if(this.gameObject.activeSelf)
								{	
										this.RefreshUI();
										this.RefreshNew();
								}
						}
				}
			
				public override void LoadContent ()  
				{
						contentPanel = MMUIHelper.FindDeepChild<LoopScrollView> (this.gameObject, "contentPanel"); 
						contentBg = MMUIHelper.FindDeepChild (this.gameObject, "contentBg").gameObject;
						btn_close = MMUIHelper.FindDeepChild (this.gameObject, "btn_close").gameObject;
						genius = MMUIHelper.FindDeepChild (this.gameObject, "genius").gameObject;
						label_get = MMUIHelper.FindDeepChild<UILabel> (this.gameObject, "label_get");
						fill = MMUIHelper.FindDeepChild<UISprite> (this.gameObject, "fill");
						btn_get = MMUIHelper.FindDeepChild (this.gameObject, "btn_get").gameObject;
						label_timeCount = MMUIHelper.FindDeepChild<UILabel> (this.gameObject, "label_timeCount");
						label_leftCount = MMUIHelper.FindDeepChild<UILabel> (this.gameObject, "label_leftCount");
						leftCount = MMUIHelper.FindDeepChild (this.gameObject, "leftCount").gameObject;
						emptyPage = MMUIHelper.FindDeepChild (this.gameObject, "emptyPage").gameObject;
						toggle1 = MMUIHelper.FindDeepChild (this.gameObject, "toggle1").gameObject;
						toggle2 = MMUIHelper.FindDeepChild (this.gameObject, "toggle2").gameObject;
						label_toggle1 = MMUIHelper.FindDeepChild<UILabel> (toggle1, "label_name");
						label_toggle2 = MMUIHelper.FindDeepChild<UILabel> (toggle2, "label_name");
						toggle1_new = MMUIHelper.FindDeepChild (toggle1, "haveNew").gameObject;
						toggle2_new = MMUIHelper.FindDeepChild (toggle2, "haveNew").gameObject;

				}

				public override void OnInitialize ()
				{

						// Clearing first stops Dictionary.Add from throwing on duplicate keys if
						// OnInitialize runs again.
						ActivityDic.Clear ();
						ActivityDic.Add (1, LocalizationHelper.FormatString ("LOCAL_TEXT_CS_466"));
						ActivityDic.Add (2, LocalizationHelper.FormatString ("LOCAL_TEXT_CS_467"));
						ActivityDic.Add (3, LocalizationHelper.FormatString ("LOCAL_TEXT_CS_468"));
						ActivityDic.Add (4, LocalizationHelper.FormatString ("LOCAL_TEXT_CS_469"));
						ActivityDic.Add (5, LocalizationHelper.FormatString ("LOCAL_TEXT_CS_470"));
						ActivityDic.Add (6, LocalizationHelper.FormatString ("LOCAL_TEXT_CS_471"));
						ActivityDic.Add (7, LocalizationHelper.FormatString ("LOCAL_TEXT_CS_472"));
						

						base.OnInitialize ();

						UIEventListener.Get (btn_close).onClick = delegate(GameObject go) {
								FensaVel.UI.MMUIManager.Instance.CloseWindow ("EDSevenDayPopup");
						};
						
						// All day buttons share ChooseButton, which reads the day from the clicked
						// button's SevenDayButtonHelper.
						foreach (GameObject item in buttons) {
								UIEventListener.Get (item).onClick = ChooseButton;
						}

		
						
						// Collects all rewards, then closes the window only if the manager reports
						// the seven-day feature closed after collecting.
						UIEventListener.Get (btn_get).onClick = delegate(GameObject go) {
								
								HappySevenDayManager.Instance.GetAllReward();
								if(HappySevenDayManager.Instance.IsSevenDayClose)
								{
										FensaVel.UI.MMUIManager.Instance.CloseWindow ("EDSevenDayPopup");
								}
						};

						UIEventListener.Get (genius).onClick = delegate(GameObject go) {
								
								// Opens reward tips for a single GeniusFrag of the activity's
								// reward genius, the same id used for the icon in RefreshUI.
								RewardHelper.ShowCommonRewardTips (RewardHelper.GetCommonReward (CommonRewardType.GeniusFrag,(int)HappySevenDayManager.Instance.HappySevenRewardID,1));
						};


						UIEventListener.Get (toggle1).onClick=ChooseToggle;
						UIEventListener.Get (toggle2).onClick=ChooseToggle;

						Register ("Data");
						
				}

				public override void OnDestroy()
				{
						base.OnDestroy();
				}

				public override void OnWindowOpen (System.Collections.Hashtable hash, FensaVel.UI.MMUIWindowInfo windowInfoData)
				{
						base.OnWindowOpen (hash, windowInfoData);
						
						// Every highlight is cleared here so that RefreshUI, through ChooseButton,
						// leaves only one button selected.
						for (int i = 0; i < buttons.Length; i++) {
								buttons [i].GetComponent<SevenDayButtonHelper> ().ButtonDay = i + 1;
								buttons [i].GetComponent<SevenDayButtonHelper> ().SetButton(false);
						}
						
						
						CurrentType = SevenPageType.Normal;
						
						RefreshUI ();
				}
				
		
		

				/// <summary>
				/// While the activity is open and ReceiveTime is still ahead, both labels show the
				/// remaining time. For example, 90 seconds ahead gives TotalSeconds 90 &gt; 0. Once
				/// the difference drops to 0 or below, the labels keep their last text. After the
				/// activity closes, leftCount is hidden and the label counts down to
				/// EndReceiveTime.
				/// </summary>
				private void Update ()
				{
						if (this.gameObject.activeSelf) {
								if(!HappySevenDayManager.Instance.IsActivityClose)
								{
										TimeSpan diff = HappySevenDayManager.Instance.ReceiveTime - ServerManager.Instance.CurrentServerTime;
								
										if(diff.TotalSeconds>0)
										{
												label_timeCount.text=LocalizationHelper.FormatString ("LOCAL_TEXT_CS_29",TimeViewHelper.GetTimeShow(diff));
												leftCount.SetActive(true);
												label_leftCount.text=TimeViewHelper.GetTimeShow(diff);

										}
										

								}else{
										leftCount.SetActive(false);
										TimeSpan diff = HappySevenDayManager.Instance.EndReceiveTime - ServerManager.Instance.CurrentServerTime;
										label_timeCount.text=LocalizationHelper.FormatString ("LOCAL_TEXT_CS_30",TimeViewHelper.GetTimeShow(diff));
										
								}
										
						}
				}

				public void ChooseButton (GameObject btn)
				{		
						foreach (GameObject item in buttons) {
								item.GetComponent<SevenDayButtonHelper> ().SetButton (false);
						}
						btn.GetComponent<SevenDayButtonHelper> ().SetButton (true);

						// With the activity closed, the empty page replaces the list and no
						// activity data is loaded, but the day is still recorded.
						if (HappySevenDayManager.Instance.IsActivityClose) {
								emptyPage.SetActive(true);
								contentBg.gameObject.SetActive (false);
						} else {
								emptyPage.SetActive(false);
								contentBg.gameObject.SetActive (true);
								// Daily is kept, and any other value becomes Normal.
								if (CurrentType == SevenPageType.Daily) {
								} else {
										CurrentType = SevenPageType.Normal;
								}
								RefreshActivity(btn.GetComponent<SevenDayButtonHelper>().ButtonDay);
						}
						// The field is set after RefreshActivity, which gets the day as an
						// argument, and before RefreshLabel and RefreshNew, which read the field.
						day=btn.GetComponent<SevenDayButtonHelper>().ButtonDay;
						RefreshLabel();
				}

				public void RefreshUI ()
				{
						// Re-selects the current day so a refresh keeps the selection. On the
						// first call, day 0 picks the first button.
						if (day == 0) {
								ChooseButton (buttons [0]);
						}else{
								ChooseButton(buttons[day-1]);
						}
						
						genius.GetComponent<UISprite> ().spriteName = GeniusUIUtil.GetGeniusIconSprite ((int)HappySevenDayManager.Instance.HappySevenRewardID);
						genius.GetComponent<UIButton> ().normalSprite = GeniusUIUtil.GetGeniusIconSprite ((int)HappySevenDayManager.Instance.HappySevenRewardID);

						// Progress runs out of 100. For example, 35 gives a fill of 0.35 and the
						// text "35/100", wrapped in NGUI colour tags.
						fill.fillAmount = (int)HappySevenDayManager.Instance.TaskReceiveNum / 100f;
						label_get.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_31", "[FFFF28FF]" + HappySevenDayManager.Instance.TaskReceiveNum + "[-][6DF144FF]" + "/100" + "[-]");
						
						// Uses sprite kuang_button_2_1 only when the activity is closed while the
						// seven-day feature is still open. Every other state uses
						// kuang_button_2_2.
						if (HappySevenDayManager.Instance.IsActivityClose && !HappySevenDayManager.Instance.IsSevenDayClose) {
								btn_get.GetComponent<UISprite> ().spriteName = "kuang_button_2_1";
								btn_get.GetComponent<UIButton> ().normalSprite = "kuang_button_2_1";
						} else {
								btn_get.GetComponent<UISprite> ().spriteName = "kuang_button_2_2";
								btn_get.GetComponent<UIButton> ().normalSprite = "kuang_button_2_2";
						}
				}

				/// <summary>
				/// The page is chosen by object name. Any other name leaves CurrentType as it was
				/// but still refreshes.
				/// </summary>
				void ChooseToggle (GameObject btn)
				{
						if (btn.name == "toggle1") {
								CurrentType = SevenPageType.Normal;
						} else if (btn.name == "toggle2") {
								CurrentType = SevenPageType.Daily;
						}
						
						RefreshActivity (day);
						RefreshLabel ();
				}

				void RefreshLabel ()
				{
						// Both toggles are turned off so that exactly one is on after the branch
						// below.
						toggle1.GetComponent<ToggleButtonhelper> ().SetActive (false);
						toggle2.GetComponent<ToggleButtonhelper> ().SetActive (false);
						
						label_toggle1.text = ActivityDic [day];
						label_toggle2.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_32");

						if (CurrentType == SevenPageType.Normal) {
								toggle1.GetComponent<ToggleButtonhelper> ().SetActive (true);
						} else {
								toggle2.GetComponent<ToggleButtonhelper> ().SetActive (true);
								// Opening the Daily page hides toggle2's new marker.
								toggle2_new.SetActive(false);
						}
						
						RefreshNew ();
				}

				public void RefreshNew ()
				{
						// Shows toggle1's marker when the chosen day has an activity that is
						// completed but not yet received, and only if that day is no later than
						// the manager's OpenDay.
						toggle1_new.SetActive (false);
						
						HappySevenActivityInfo thisOne = HappySevenDayManager.Instance.AllHappySevenActivityInfo.Find (
								t => t.OpenDay == day && t.IsCompleted && !t.IsReceived && 
								t.OpenDay <= (int)HappySevenDayManager.Instance.OpenDay);
						
						if (thisOne != null) {
								toggle1_new.SetActive (true);
						}		
				}

				/// <summary>
				/// The day parameter shadows the field. ChooseButton passes the new day before it
				/// updates the field.
				/// </summary>
				public void RefreshActivity (int day)
				{
						
						List<LoopItemData> loopDataList = new List<LoopItemData> ();
						
						List<BaseTaskInfo> activityList = new List<BaseTaskInfo> ();
				
						if (CurrentType == SevenPageType.Normal) {
		
								// Normal page: every activity whose OpenDay equals the day,
								// ordered by TaskStateComparator.
								List<HappySevenActivityInfo> curList = HappySevenDayManager.Instance.AllHappySevenActivityInfo.FindAll (t => 
								t.OpenDay == day);
		
								curList.ForEach (t => activityList.Add (t as BaseTaskInfo));
								activityList.Sort (new TaskStateComparator<BaseTaskInfo> ());
						} else {
								List<BaseTaskInfo> tempList = new List<BaseTaskInfo> ();
								
								// Daily page: the single entry stored under this day in
								// AllSevenDayDic, so that key must exist.
								tempList.Add(HappySevenDayManager.Instance.AllSevenDayDic[day] as BaseTaskInfo);
								
								activityList=tempList;
						}
						
						for (int i = 0; i < activityList.Count; i++) {
								
								SingleSevenDayItemUI.SevenDayActivityItemData data = new SingleSevenDayItemUI.SevenDayActivityItemData (activityList [i]);
								
								loopDataList.Add (data);
						}		
		
						// Hands the rows to the scroll view with OnInitActivitylData as the
						// callback that binds each row.
						contentPanel.CommonInitOrReset (loopDataList, OnInitActivitylData);
				}
				
				/// <summary>
				/// RefreshActivity only adds SevenDayActivityItemData, so this cast matches every
				/// row it creates.
				/// </summary>
				private void OnInitActivitylData (LoopItemObject activity, LoopItemData itemData)
				{
						SingleSevenDayItemUI.SevenDayActivityItemData _itemData = itemData as SingleSevenDayItemUI.SevenDayActivityItemData;
						
						SingleSevenDayItemUI _thisActivity = activity.widget.GetComponent<SingleSevenDayItemUI> ();
						
						_thisActivity.SetThisActivity (_itemData.thisActivity);
						
				}

		}

}
