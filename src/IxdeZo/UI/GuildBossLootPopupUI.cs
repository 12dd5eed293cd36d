/*
 * Shows the guild boss reward popup with three tabs (total-damage rewards, boss-kill rewards and
 * rank prizes) and lets the player claim all earned rewards on the first two. A tab click sets
 * curTagMode, swaps the visible part and calls RefreshUI, which fills the matching list and then
 * broadcasts a refresh event. The damage and kill lists feed LoopScrollView with wrapper items,
 * and a per-row callback decides whether each reward is reached. The rank list builds its rows
 * from a prefab by hand. Claiming reads the reward tables from LocalData, checks them against the
 * guild's boss status in GuildDataManager, grants each unclaimed reward, then flags it claimed and
 * saves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FensaVel;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
	[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
	[XLua.LuaCallCSharp(XLua.GenFlag.No)]
	public class GuildBossLootPopupUI : MMUIBaseWindow
	{
		#region prefeb

		public GameObject TotalDMGRewardColumnPrefeb;
		public GameObject KillRewardColumnPrefeb;
		/// <summary>
		/// Row template cloned once per rank prize entry in RefreshRankRewardScroll.
		/// </summary>
		public GameObject GuildRankColumnPrefeb;

		#endregion

		#region UIObject

		private GameObject closeBtn;
		private GameObject receiveAllBtn;

		private GameObject damageRewardPart;
		private GameObject killRewardPart;
		private GameObject rankRewardPart;

		private GameObject optionTag1;
		private GameObject optionTag2;
		private GameObject optionTag3;      
		/// <summary>
		/// Shown when the damage or kill table has no entries; RefreshRankRewardScroll hides it
		/// unconditionally.
		/// </summary>
		private GameObject emptyFlag;
		/// <summary>
		/// Visible only on the rank tab, toggled in RefreshUI.
		/// </summary>
		private GameObject RankIns;

		/// <summary>
		/// Badges on tabs 1 and 2, driven by NewLogicManager flags in HandleNewLogicChange; tab 3
		/// has no badge.
		/// </summary>
		private GameObject tag1New;
		private GameObject tag2New;

		/// <summary>
		/// The damage and kill scrolls must carry a LoopScrollView component; rankRewardScroll is
		/// used only to find its ItemParent child.
		/// </summary>
		private UIScrollView damageRewardScroll;
		private UIScrollView killRewardScroll;
		private UIScrollView rankRewardScroll;     

		private UILabel myTotalDamageLabel;

		#endregion

		/// <summary>
		/// 1 = total-damage tab, 2 = kill tab, 3 = rank tab; RefreshUI and OnReceiveAllBtnClick
		/// branch on this value.
		/// </summary>
		public int curTagMode = 1;

		#region setting

		/// <summary>
		/// 初始化窗口，注册监听与按钮事件
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();
			// Subscribes both to the "Data" message channel and to the NewLogicManager event, see
			// Register.
			Register("Data");
		
			// These handlers use the objects that LoadContent assigns, so LoadContent must have
			// run before this point.
			UIEventListener.Get(closeBtn).onClick = OnCloseBtnClick;
			UIEventListener.Get(receiveAllBtn).onClick = OnReceiveAllBtnClick;
			UIEventListener.Get(optionTag1).onClick = OnTag1Click;
			UIEventListener.Get(optionTag2).onClick = OnTag2Click;
			UIEventListener.Get(optionTag3).onClick = OnTag3Click;
		}

		/// <summary>
		/// 打开自身时的逻辑
		/// </summary>
		/// <param name="hash">Hash.</param>
		/// <param name="windowInfoData">Window info data.</param>
		public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
		{
			base.OnWindowOpen(hash, windowInfoData);
			// Rebuilds the current tab on every open, which also picks up changes that
			// EventHandler skipped while the window was inactive.
			RefreshUI();
		}

		/// <summary>
		/// 加载窗口内Object
		/// </summary>
		public override void LoadContent()
		{
			// FindDeepChild results are dereferenced directly, so each named child must exist in
			// the window prefab.
			closeBtn = MMUIHelper.FindDeepChild(gameObject, "CloseButton").gameObject;
			receiveAllBtn = MMUIHelper.FindDeepChild(gameObject, "RecieveAllButton").gameObject;
			damageRewardPart = MMUIHelper.FindDeepChild(gameObject, "totalDMGReward").gameObject;
			killRewardPart = MMUIHelper.FindDeepChild(gameObject, "KillReward").gameObject;
			rankRewardPart = MMUIHelper.FindDeepChild(gameObject, "rankReward").gameObject;

			optionTag1 = MMUIHelper.FindDeepChild(gameObject, "tag1state").gameObject;
			// Each badge is looked up under its own tab object, since both badges share the child
			// name "haveNew".
			tag1New = MMUIHelper.FindDeepChild(optionTag1, "haveNew").gameObject;
			optionTag2 = MMUIHelper.FindDeepChild(gameObject, "tag2state").gameObject;
			tag2New = MMUIHelper.FindDeepChild(optionTag2, "haveNew").gameObject;
			optionTag3 = MMUIHelper.FindDeepChild(gameObject, "tag3state").gameObject;

			emptyFlag = MMUIHelper.FindDeepChild(gameObject, "EmptyInfo").gameObject;

			damageRewardScroll = MMUIHelper.FindDeepChild(gameObject, "totalDMGScroll").gameObject.GetComponent<UIScrollView>();
			killRewardScroll = MMUIHelper.FindDeepChild(gameObject, "killScroll").gameObject.GetComponent<UIScrollView>();
			rankRewardScroll = MMUIHelper.FindDeepChild(gameObject, "rankScroll").gameObject.GetComponent<UIScrollView>();

			myTotalDamageLabel = MMUIHelper.FindDeepChild(gameObject, "CurTotalDMG").gameObject.GetComponent<UILabel>();

			RankIns = MMUIHelper.FindDeepChild(gameObject, "rankIns").gameObject;
		}

		/// <summary>
		/// 注册监听
		/// </summary>
		/// <param name="type">Type.</param>
		public void Register(string type)
		{
			// Adds two subscriptions: the MessageManager listener routes to EventHandler, the
			// NewLogicEvent routes to HandleNewLogicChange.
			Singleton<MessageManager>.Instance.AddListener(EventHandler, type);
			Singleton<NewLogicManager>.Instance.NewLogicEvent += HandleNewLogicChange;
		}

		/// <summary>
		/// 解除监听
		/// </summary>
		public void Obsolete()
		{
			// Undoes only the NewLogicEvent subscription made in Register.
			Singleton<NewLogicManager>.Instance.NewLogicEvent -= HandleNewLogicChange;
		}

		/// <summary>
		/// 监听事件后的相应
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="hash">Hash.</param>
		public void EventHandler(string key, Hashtable hash)
		{
			// Messages are ignored while the window is inactive; OnWindowOpen refreshes on the
			// next open instead.
			if (gameObject.activeSelf)
			{
				if (key == "refreshGuildLoot")
				{
					RefreshUI();
				}
			}
		}

		/// <summary>
		/// 监听事件后的相应
		/// </summary>
		/// <param name="key">Key.</param>
		public void HandleNewLogicChange(string key)
		{
			if (key == "NewGuild")
			{
				// Each badge mirrors its NewLogicManager flag every time a "NewGuild" notice
				// arrives; other keys leave both badges untouched.
				if (Singleton<NewLogicManager>.Instance.IsNewGuildBossTotalDamageReward)
				{
					tag1New.SetActive(true);
				}
				else
				{
					tag1New.SetActive(false);
				}

				if (Singleton<NewLogicManager>.Instance.IsNewGuildBossKillReward)
				{
					tag2New.SetActive(true);
				}
				else
				{
					tag2New.SetActive(false);
				}
			}
		}

		#endregion

		#region Function

		/// <summary>
		/// 点击关闭按钮触发
		/// </summary>
		/// <param name="btn">按钮</param>
		private void OnCloseBtnClick(GameObject btn)
		{            
			Singleton<MMUIManager>.Instance.CloseWindow("GuildBossLootPopup");
		}

		private void OnReceiveAllBtnClick(GameObject btn)
		{
			// Mode 3 has nothing to claim, and RefreshUI hides this button on that tab.
			if (curTagMode == 1)
			{
				ReceiveAllDamageReward();
			}
			else if (curTagMode == 2)
			{
				ReceiveAllKillReward();
			}
		}

		private void OnTag1Click(GameObject btn)
		{
			// All three tab sprites are reset and then the clicked one is set, so the previously
			// selected tab needs no record.
			optionTag1.GetComponent<UISprite>().spriteName = "4.1_button_2_2";
			optionTag2.GetComponent<UISprite>().spriteName = "4.1_button_2_2";
			optionTag3.GetComponent<UISprite>().spriteName = "4.1_button_2_2";
			optionTag1.GetComponent<UISprite>().spriteName = "4.1_button_2_1";

			// Same pattern for the panels: hide all three, then show this tab's part.
			damageRewardPart.SetActive(false);
			killRewardPart.SetActive(false);
			rankRewardPart.SetActive(false);

			damageRewardPart.SetActive(true);

			// The mode must be set before RefreshUI, since RefreshUI branches on curTagMode.
			curTagMode = 1;
			RefreshUI();
		}

		private void OnTag2Click(GameObject btn)
		{
			optionTag1.GetComponent<UISprite>().spriteName = "4.1_button_2_2";
			optionTag2.GetComponent<UISprite>().spriteName = "4.1_button_2_2";
			optionTag3.GetComponent<UISprite>().spriteName = "4.1_button_2_2";
			optionTag2.GetComponent<UISprite>().spriteName = "4.1_button_2_1";

			damageRewardPart.SetActive(false);
			killRewardPart.SetActive(false);
			rankRewardPart.SetActive(false);

			killRewardPart.SetActive(true);

			curTagMode = 2;
			RefreshUI();
		}

		private void OnTag3Click(GameObject btn)
		{
			optionTag1.GetComponent<UISprite>().spriteName = "4.1_button_2_2";
			optionTag2.GetComponent<UISprite>().spriteName = "4.1_button_2_2";
			optionTag3.GetComponent<UISprite>().spriteName = "4.1_button_2_2";
			optionTag3.GetComponent<UISprite>().spriteName = "4.1_button_2_1";

			damageRewardPart.SetActive(false);
			killRewardPart.SetActive(false);
			rankRewardPart.SetActive(false);

			rankRewardPart.SetActive(true);

			curTagMode = 3;
			RefreshUI();
		}

		/// <summary>
		/// 根据当前标签刷新界面
		/// </summary>
		public void RefreshUI()
		{
			// Modes 1 and 2 show the claim button; any other value, not only 3, is treated as the
			// rank tab.
			if (curTagMode == 1)
			{
				// The damage label reads the guild's current boss TotalDamage on each refresh.
				myTotalDamageLabel.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_148", Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.BossInfo.TotalDamage.ToString());
				receiveAllBtn.SetActive(true);
				RankIns.SetActive(false);

				RefreshDamageRewardScroll();
			}
			else if (curTagMode == 2)
			{
				receiveAllBtn.SetActive(true);
				RankIns.SetActive(false);

				RefreshKillRewardScroll();
			}
			else
			{
				receiveAllBtn.SetActive(false);
				RankIns.SetActive(true);

				RefreshRankRewardScroll();
			}

			// The broadcast key differs from "refreshGuildLoot", so this window's own EventHandler
			// does not re-enter RefreshUI.
			Singleton<MessageManager>.Instance.CastEvent("Data", "RefreshGuildBossLootUI");
		}

		/// <summary>
		/// 刷新总伤害奖励滚动窗口
		/// </summary>
		private void RefreshDamageRewardScroll()
		{
			// Each table row is wrapped in the Obscured type and then in a LoopItemData so
			// LoopScrollView can render it; OnInitMemberDRewardData fills each visible row.
			List<GuildBossTotalDamageRewardDataObscured> displayList = new List<GuildBossTotalDamageRewardDataObscured>();
			foreach (GuildBossTotalDamageRewardData localData in MonoSingleton<LocalData>.Instance.GuildBossTotalDamageRewardDataList)
			{
				GuildBossTotalDamageRewardDataObscured roomData = new GuildBossTotalDamageRewardDataObscured(localData);
				displayList.Add(roomData);
			}
			// Reset first so that a flag left over from an earlier empty list is cleared.
			emptyFlag.SetActive(false);
			if(displayList.Count == 0)
			{
				emptyFlag.SetActive(true);
			}

			List<LoopItemData> data = new List<LoopItemData>();
			foreach (GuildBossTotalDamageRewardDataObscured dataObscured in displayList)
			{
				GuildBossDamageRewardScrollData rd = new GuildBossDamageRewardScrollData(dataObscured);
				data.Add(rd);
			}
			damageRewardScroll.gameObject.GetComponent<LoopScrollView>().CommonInitOrReset(data, OnInitMemberDRewardData);
		}

		/// <summary>
		/// 初始化滚动窗口Column信息
		/// </summary>
		/// <param name="member">Member.</param>
		/// <param name="itemData">Item data.</param>
		private void OnInitMemberDRewardData(LoopItemObject member, LoopItemData itemData)
		{
			GuildBossDamageRewardScrollData rdata = itemData as GuildBossDamageRewardScrollData;                 
			MailColumnUI mailUi = member.widget.GetComponent<MailColumnUI>();
			// A row counts as reached when its threshold is at or below the guild's total damage,
			// with both sides cast to double: threshold 5000 against a total of 7200 passes true,
			// and 8000 passes false.
			if ((double)rdata.rdata.DamageValue <= (double)Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.BossInfo.TotalDamage)
			{
				mailUi.InitializeMailColumn(rdata.rdata, true);
			}
			else
			{
				mailUi.InitializeMailColumn(rdata.rdata, false);
			}

		}


		/// <summary>
		/// 刷新击杀奖励滚动窗口
		/// </summary>
		public void RefreshKillRewardScroll()
		{
			// Kill rewards come straight from GuildBossDataList, one row per boss entry.
			List<GuildBossData> displayList = new List<GuildBossData>();
			foreach (GuildBossData data in MonoSingleton<LocalData>.Instance.GuildBossDataList)
			{
				displayList.Add(data);
			}
			emptyFlag.SetActive(false);
			if (displayList.Count == 0)
			{
				emptyFlag.SetActive(true);
			}

			List<LoopItemData> data2 = new List<LoopItemData>();
			foreach (GuildBossData bossData in displayList)
			{
				GuildBossKillRewardScrollData rd = new GuildBossKillRewardScrollData(bossData);
				data2.Add(rd);
			}
			killRewardScroll.gameObject.GetComponent<LoopScrollView>().CommonInitOrReset(data2, OnInitMemberKRewardData);
		}

		/// <summary>
		/// 初始化滚动窗口Column信息
		/// </summary>
		/// <param name="member">Member.</param>
		/// <param name="itemData">Item data.</param>
		private void OnInitMemberKRewardData(LoopItemObject member, LoopItemData itemData)
		{
			GuildBossKillRewardScrollData data = itemData as GuildBossKillRewardScrollData;
			GuildBossKillRewardColumn ui = member.widget.GetComponent<GuildBossKillRewardColumn>();

			// The row's LevelID is matched against BossID in the guild status. With no match,
			// InitializeMailColumn is not called for this row; with several matches it runs once
			// per match and the last one stands.
			foreach (GuildBossSimpleData item in Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.BossInfo.GuildBossDataList)
			{
				if (item.BossID == data.bdata.LevelID)
				{
					if (item.IsDefeated)
					{
						ui.InitializeMailColumn(data.bdata, true);
					}
					else
					{
						ui.InitializeMailColumn(data.bdata, false);
					}
				}
			}
		}

		/// <summary>
		/// 刷新排名窗口
		/// </summary>
		private void RefreshRankRewardScroll()
		{
			emptyFlag.SetActive(false);
			// The rank list does not use LoopScrollView: every refresh destroys the old rows and
			// creates one prefab row per prize entry.
			GameObject itemParent = rankRewardScroll.transform.FindChild("ItemParent").gameObject;

			MMUIHelper.DestroyAllChildren(itemParent.transform);

			for (int i = 0; i < MonoSingleton<LocalData>.Instance.GuildBossRankPrizeDataList.Count; i++)
			{
				GuildBossRankRewardData rdata = MonoSingleton<LocalData>.Instance.GuildBossRankPrizeDataList[i];

				GameObject column = GameObject.Instantiate(GuildRankColumnPrefeb);
				// Scale is reset after parenting. Rows stack downward 58 units apart starting at y
				// 395, so index 0 sits at 395 and index 2 at 279.
				column.transform.parent = itemParent.transform;
				column.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				column.transform.localPosition = new Vector3(-155.0f, 395 - i * 58, 0.0f);
				column.GetComponent<GuildBossRankPrizeLine>().Init(rdata, i);
			}
		}

		#endregion

		#region UISendFunction

		/// <summary>
		/// 全体领取公会boss总伤害奖励
		/// </summary>
		private void ReceiveAllDamageReward()
		{
			List<CommonRewardData> AllRewardList = new List<CommonRewardData>();
			List<GuildBossTotalDamageRewardDataObscured> curLootList = new List<GuildBossTotalDamageRewardDataObscured>();
			// First pass keeps the table rows whose threshold the guild's total damage has
			// reached, using the same test as OnInitMemberDRewardData.
			foreach (GuildBossTotalDamageRewardData localData in MonoSingleton<LocalData>.Instance.GuildBossTotalDamageRewardDataList)
			{				
				if (localData.DamageValue <= (double)Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.BossInfo.TotalDamage)
				{
					GuildBossTotalDamageRewardDataObscured curDmgData = new GuildBossTotalDamageRewardDataObscured(localData);
					curLootList.Add(curDmgData);				
				}
			}

			foreach(GuildBossTotalDamageRewardDataObscured item in curLootList)
			{
				// Claim flags are indexed by ID minus one, so ID 1 maps to slot 0; an ID of 0, or
				// one past the list length, throws.
				int recordID = item.ID;
				if (!Singleton<GuildDataManager>.Instance.BossTotalDamagePrizeRecordList[recordID - 1])
				{
					// Each of the three prize slots is granted only when its value is nonzero.
					// Enum.Parse turns the type string into CommonRewardType and throws if the
					// string names no member.
					if (item.PrizeValue1 != 0)
					{
						CommonRewardData AddReward = new CommonRewardData((CommonRewardType)System.Enum.Parse(typeof(CommonRewardType), item.PrizeType1),
						                                                   item.PrizeID1, item.PrizeValue1);
						AllRewardList.Add(AddReward);
						RewardHelper.GetReward(AddReward, RewardSourceType.Guild);
						RewardHelper.RewardFigureOut(IxviVexDataLog.ChangeType.GuildBossReward, AddReward);
					}
					if (item.PrizeValue2 != 0)
					{
						CommonRewardData AddReward = new CommonRewardData((CommonRewardType)System.Enum.Parse(typeof(CommonRewardType), item.PrizeType2),
						                                                   item.PrizeID2, item.PrizeValue2);
						AllRewardList.Add(AddReward);
						RewardHelper.GetReward(AddReward, RewardSourceType.Guild);
						RewardHelper.RewardFigureOut(IxviVexDataLog.ChangeType.GuildBossReward, AddReward);
					}
					if (item.PrizeValue3 != 0)
					{
						CommonRewardData AddReward = new CommonRewardData((CommonRewardType)System.Enum.Parse(typeof(CommonRewardType), item.PrizeType3),
						                                                   item.PrizeID3, item.PrizeValue3);
						AllRewardList.Add(AddReward);
						RewardHelper.GetReward(AddReward, RewardSourceType.Guild);
						RewardHelper.RewardFigureOut(IxviVexDataLog.ChangeType.GuildBossReward, AddReward);
					}
					
					// The row is flagged and saved after its prizes are granted, even when all
					// three values were zero and nothing was added.
					Singleton<GuildDataManager>.Instance.BossTotalDamagePrizeRecordList[recordID - 1] = true;
					Singleton<GuildDataManager>.Instance.SaveGuildBossRewardData();
				}
			}

			// The list is refreshed before the popup so rows reflect the new claim flags; when
			// nothing was collected, a short message is shown instead.
			if (AllRewardList.Count > 0)
			{
				RefreshDamageRewardScroll();
				RewardHelper.ShowCommonRewardPopup(AllRewardList);
			}
			else
			{
				MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_586"));
			}
		}


		/// <summary>
		/// 全体领取公会boss击杀奖励
		/// </summary>
		private void ReceiveAllKillReward()
		{
			List<CommonRewardData> AllRewardList = new List<CommonRewardData>();
			List<GuildBossData> curLootList = new List<GuildBossData>();
			// The nested loop keeps each table boss that the guild status lists as defeated. A
			// boss that matches more than once is added more than once, but the claim flag set on
			// its first pass makes the later copies skip.
			foreach (GuildBossData localData in MonoSingleton<LocalData>.Instance.GuildBossDataList)
			{
				int tLevelId = localData.LevelID;
				foreach (GuildBossSimpleData data in Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.BossInfo.GuildBossDataList)
				{
					if (data.BossID == tLevelId && data.IsDefeated)
					{
						curLootList.Add(localData);
					}
				}
			}

			foreach (GuildBossData item in curLootList)
			{
				// Here the flag index is LevelID minus one, so LevelID 4 maps to slot 3.
				int recordID = item.LevelID;
				if (!Singleton<GuildDataManager>.Instance.BossKillPrizeRecordList[recordID - 1])
				{
					if (item.PrizeValue1 != 0)
					{
						CommonRewardData AddReward = new CommonRewardData((CommonRewardType)System.Enum.Parse(typeof(CommonRewardType), item.PrizeType1),
																		   item.PrizeID1, item.PrizeValue1);
						AllRewardList.Add(AddReward);
						RewardHelper.GetReward(AddReward, RewardSourceType.Guild);
						RewardHelper.RewardFigureOut(IxviVexDataLog.ChangeType.GuildBossReward, AddReward);
					}
					if (item.PrizeValue2 != 0)
					{
						CommonRewardData AddReward = new CommonRewardData((CommonRewardType)System.Enum.Parse(typeof(CommonRewardType), item.PrizeType2),
																		   item.PrizeID2, item.PrizeValue2);
						AllRewardList.Add(AddReward);
						RewardHelper.GetReward(AddReward, RewardSourceType.Guild);
						RewardHelper.RewardFigureOut(IxviVexDataLog.ChangeType.GuildBossReward, AddReward);
					}
					if (item.PrizeValue3 != 0)
					{
						CommonRewardData AddReward = new CommonRewardData((CommonRewardType)System.Enum.Parse(typeof(CommonRewardType), item.PrizeType3),
																		   item.PrizeID3, item.PrizeValue3);
						AllRewardList.Add(AddReward);
						RewardHelper.GetReward(AddReward, RewardSourceType.Guild);
						RewardHelper.RewardFigureOut(IxviVexDataLog.ChangeType.GuildBossReward, AddReward);
					}

					Singleton<GuildDataManager>.Instance.BossKillPrizeRecordList[recordID - 1] = true;
					Singleton<GuildDataManager>.Instance.SaveGuildBossRewardData();
				}
			}

			// Unlike the damage claim, the popup is shown here before the kill list is rebuilt.
			if (AllRewardList.Count > 0)
			{
				RewardHelper.ShowCommonRewardPopup(AllRewardList);
				RefreshKillRewardScroll();
			}
			else
			{
				MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_586"));
			}
		}
		#endregion
	}
}
