/*
 * The main PvP window, with an arena tab and a leaderboard tab. ChoosePage resets both tabs, then
 * activates the chosen one, records it in pageKey and refreshes that page; the arena tab also
 * shows the refresh and challenge-count controls. Clicks forward requests to PvpManager or
 * DailyDataManager. The window reacts to the results through "Data" messages, which EventHandler
 * filters by key, active state and current tab.
 */
using UnityEngine;
using System.Collections;
using IxdeZo.Data;
using FensaVel;
using FensaVel.UI;

namespace IxdeZo.UI
{
	public class PvpWindowUI : MMUIBaseWindow 
	{
		//返回
		private GameObject btn_back;
		//换一批
		private GameObject btn_change;
		//挑战次数
		private GameObject btn_challengeTimes;
		private UILabel label_time;
		//竞技场按钮
		private GameObject btn_arena;
		//排行榜
		private GameObject btn_rank;
		//增加次数
		private GameObject btn_addTimes;

		private GameObject arenaPage;
		private GameObject rankPage;
		
		private string pageKey;

		public void Register(string type)
		{
			MessageManager.Instance.AddListener(EventHandler, type);
		}
		
		public void Obsolete()
		{
		}

		/// <summary>
		/// The checks are separate ifs run in order, so a later check reads pageKey as left by any
		/// ChoosePage call made earlier in the same call. All messages are ignored while the window
		/// is inactive.
		/// </summary>
		public void EventHandler(string key, Hashtable hash)
		{
			if(base.gameObject.activeSelf && key == "enterPvp" && pageKey=="arena")
			{
				ChoosePage(btn_arena);
			}
			if(base.gameObject.activeSelf && key == "refreshPvpList" && pageKey=="arena")
			{
				ChoosePage(btn_arena);
			}
			if(base.gameObject.activeSelf && key == "getPvpRank")
			{
				ChoosePage(btn_rank);
			}
			// After a purchase or a finished fight, only the remaining-count label is refreshed,
			// and only on the arena tab.
			if(base.gameObject.activeSelf && ("purchaseTimeSuccess" == key || key == "endPvp")  && this.pageKey == "arena") //购买次数成功
			{
				RefreshUI();
			}
			if(base.gameObject.activeSelf && key == "getPvpRank" && this.pageKey == "arena") 
			{
				OpenPvpRank();
			}
		}
		public override void OnInitialize ()
		{
			base.OnInitialize ();
			// This channel name must match the one removed in OnDestroy.
			Register("Data");
			UIEventListener.Get(btn_arena).onClick = ChoosePage;
			// This tab does not switch on click. It requests the ranking, and the switch happens
			// only when a getPvpRank message reaches EventHandler.
			UIEventListener.Get(btn_rank).onClick = StartServerRank;
			UIEventListener.Get(btn_back).onClick = ClosePage;
			UIEventListener.Get(btn_change).onClick = RefreshPvpList;
			UIEventListener.Get(btn_addTimes).onClick = AddPvpTimes;
		}
		public override void OnDestroy ()
		{
			MessageManager.Instance.RemoveListener(EventHandler, "Data");
			base.OnDestroy ();
		}
		public override void OnWindowOpen (System.Collections.Hashtable hash, MMUIWindowInfo windowInfoData)
		{
			base.OnWindowOpen (hash, windowInfoData);
			// A "Page" value of "Arena" opens the arena tab, any other value opens the
			// leaderboard, and a missing key defaults to the arena.
			if(hash.Contains("Page"))
			{
				if(hash["Page"].ToString() == "Arena")
				{
					ChoosePage(btn_arena);
				}
				else
				{
					ChoosePage(btn_rank);
				}
			}
			else
			{
				ChoosePage(btn_arena);
			}
		}

		public override void LoadContent ()
		{

			btn_back = MMUIHelper.FindDeepChild(this.gameObject, "btn_back").gameObject;
			btn_change = MMUIHelper.FindDeepChild(this.gameObject, "btn_change").gameObject;
			btn_challengeTimes = MMUIHelper.FindDeepChild(this.gameObject, "btn_challengeTimes").gameObject;
			// label_time is searched for under btn_challengeTimes, so that field must be assigned
			// first.
			label_time = MMUIHelper.FindDeepChild<UILabel>(btn_challengeTimes, "label_time");
			btn_arena = MMUIHelper.FindDeepChild(this.gameObject, "btn_arena").gameObject;
			btn_rank = MMUIHelper.FindDeepChild(this.gameObject, "btn_rank").gameObject;
			arenaPage = MMUIHelper.FindDeepChild(this.gameObject, "arenaPage").gameObject;
			rankPage = MMUIHelper.FindDeepChild(this.gameObject, "rankPage").gameObject;
			btn_addTimes = MMUIHelper.FindDeepChild(this.gameObject, "btn_addTimes").gameObject;
		}
		public void ChoosePage(GameObject btn)
		{
			this.btn_arena.GetComponent<UISprite>().spriteName = "beibao_button_2";
			this.btn_arena.GetComponent<UIButton>().normalSprite = "beibao_button_2";
			this.btn_rank.GetComponent<UISprite>().spriteName = "beibao_button_2";
			this.btn_rank.GetComponent<UIButton>().normalSprite = "beibao_button_2";
			this.arenaPage.gameObject.SetActive(false);
			this.rankPage.gameObject.SetActive(false);
			// Only the button's name is compared, so any object not named "btn_arena" selects the
			// leaderboard.
			if(btn.name == "btn_arena")
			{
				RefreshUI();
				this.btn_arena.GetComponent<UISprite>().spriteName = "beibao_button_1";
				this.btn_arena.GetComponent<UIButton>().normalSprite = "beibao_button_1";
				this.arenaPage.gameObject.SetActive(true);
				pageKey = "arena";
				this.arenaPage.GetComponent<ArenaPageUI>().RefreshUI();
				this.btn_change.gameObject.SetActive(true);
				this.btn_challengeTimes.gameObject.SetActive(true);
			}
			else
			{
				this.btn_rank.GetComponent<UISprite>().spriteName = "beibao_button_1";
				this.btn_rank.GetComponent<UIButton>().normalSprite = "beibao_button_1";
				this.rankPage.gameObject.SetActive(true);
				pageKey = "rank";
				this.rankPage.GetComponent<PvpRankPageUI>().RefreshUI();
				this.btn_change.gameObject.SetActive(false);
				this.btn_challengeTimes.gameObject.SetActive(false);
			}
		}
		public void StartServerRank(GameObject btn)
		{
			IxdeZo.Data.PvpManager.Instance.GetPvpRank();
		}
		public void ClosePage(GameObject btn)
		{
			Singleton<MMUIManager>.Instance.CloseWindow("PvpWindow");
			// Closing this window opens the castle window in its place.
			Singleton<MMUIManager>.Instance.OpenWindow("CastleWindow");
		}
		public void RefreshUI()
		{
			this.label_time.text = Singleton<IxdeZo.Data.DailyDataManager>.Instance.LeftPvpRushTime.ToString();
		}
		public void AddPvpTimes(GameObject btn)
		{
			Singleton<IxdeZo.Data.DailyDataManager>.Instance.PurchaseTimes(PurchaseTimesType.Pvp);
		}
		/// <summary>
		/// Selects the leaderboard the same way as the rank branch of ChoosePage, but it does not
		/// reset the arena button sprite or hide the arena page.
		/// </summary>
		public void OpenPvpRank()
		{
			this.btn_rank.GetComponent<UISprite>().spriteName = "beibao_button_1";
			this.btn_rank.GetComponent<UIButton>().normalSprite = "beibao_button_1";
			this.rankPage.gameObject.SetActive(true);
			pageKey = "rank";
			this.rankPage.GetComponent<PvpRankPageUI>().RefreshUI();
			this.btn_change.gameObject.SetActive(false);
			this.btn_challengeTimes.gameObject.SetActive(false);
		}
		private void RefreshPvpList(GameObject btn)
		{
			PvpManager.Instance.RefreshPvpList();
		}
	}
}
