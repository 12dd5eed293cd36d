/*
 * Builds the ten-roll result popup: it turns the adventure manager's cached ten-roll results into
 * one prefab card each, and it maps the manager's cached events onto event buttons that already
 * exist under the window. LoadContent must run before the open handler, because both builders read
 * the transforms it finds. While the popup is open, an "Adventure" message with key
 * "UpdateEventCost" runs the event refresh again. Close uses the same channel to broadcast
 * "RefreshCachedEvents".
 */
namespace IxdeZo.UI {
	using IxdeZo.Data;
	using FensaVel.UI;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;
	using XLua;

	[Hotfix]
	[LuaCallCSharp]
	public class AdvTenRewardPopupUI : MMUIBaseWindow {

		/// <summary>
		/// GenerateOneReward clones these prefabs, one per reward. Each prefab needs the component
		/// its case fetches, either IRewardSet or RewardFashionItemUI, or the call on that
		/// component fails.
		/// </summary>
		[SerializeField] //默认道具
			GameObject _common;
		[SerializeField] //装备
			GameObject _equip;
		[SerializeField] //天赋
			GameObject _genius;
		[SerializeField] //道具
			GameObject _item;
		[SerializeField] //时装
			GameObject _fashion;
		[SerializeField] //宠物
			GameObject _pet;
		[SerializeField] //珠宝
			GameObject _jewel;

		Transform _rewardList;
		Transform _eventList;
		GameObject _btn_close;//关闭按钮
		GameObject _noReward;

		public override void LoadContent() {
			base.LoadContent();
			// These are name lookups anywhere under the window, and later code assumes they found
			// something. If the btn_close or des_noReward child is renamed, the .gameObject access
			// fails.
			this._rewardList = FensaVel.UI.MMUIHelper.FindDeepChild(base.gameObject, "commonRewards");
			this._eventList = FensaVel.UI.MMUIHelper.FindDeepChild(base.gameObject, "eventList");
			this._btn_close = FensaVel.UI.MMUIHelper.FindDeepChild(base.gameObject, "btn_close").gameObject;
			this._noReward = FensaVel.UI.MMUIHelper.FindDeepChild(base.gameObject, "des_noReward").gameObject;
		}

		public override void OnInitialize() {
			base.OnInitialize();
			//监听
			UIEventListener.Get(this._btn_close).onClick = new UIEventListener.VoidDelegate(this.Close);
		}

		public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData) {
			base.OnWindowOpen(hash, windowInfoData);
			this.CreateRewardsUI();
			this.RefreshEventUI();
		}

		/// <summary>
		/// Listens on the same "Adventure" channel that Close broadcasts on.
		/// </summary>
		public override void InitEventListener() {
			//数据更新监听
			MessageManager.Instance.AddListener(this.DataEventHandler, "Adventure");
		}

		/// <summary>
		/// 数据更新
		/// </summary>
		void DataEventHandler(string key, Hashtable hash) {
			// Other keys on the channel are ignored, including the RefreshCachedEvents key this
			// window sends itself.
			if (key == "UpdateEventCost") {
				this.RefreshEventUI();
			}
		}

		/// <summary>
		/// 创建十连的奖励
		/// </summary>
		private void CreateRewardsUI() {
			// The label depends on the raw count, so results skipped below still hide it.
			this._noReward.SetActive(AdventureManager.Instance.CachedTenResultList.Count == 0);
			// The grid is cleared first so that opening the window again rebuilds it and does not
			// stack cards.
			MMUIHelper.DestroyAllChildren(this._rewardList);
			for (int i = 0; i < AdventureManager.Instance.CachedTenResultList.Count; i++) {
				ThrowResult theResult = AdventureManager.Instance.CachedTenResultList[i];
				// Special results and results without a cached reward get no card.
				if (theResult.IsSpecial || theResult.CachedReward == null) {
					continue;
				}
				this.GenerateOneReward(theResult.CachedReward);
			}
			// Reposition runs in a delayed callback, not right after the loop.
			TimeHelper.StartDelayAction(delegate {
				this._rewardList.GetComponent<UIGrid>().Reposition();
			}, 1);
		}

		//刷新事件UI
		private void RefreshEventUI() {
			List<CachedAdvEvent> theEventList = AdventureManager.Instance.CachedEventList;
			// Event buttons are reused by position, never created here. With five children and
			// three events, children 0–2 show events 0–2 and children 3–4 are hidden. Any events
			// beyond the child count get no button.
			for (int i = 0; i < this._eventList.childCount; i++) {
				GameObject theChild = this._eventList.GetChild(i).gameObject;
				if (i < theEventList.Count) {
					CachedAdvEvent theEvent = theEventList[i];
					theChild.SetActive(true);
					theChild.GetComponent<AdvEventBtnUI>().SetEventInfo(theEvent);
				}
				else {
					theChild.SetActive(false);
				}
			}
		}

		/// <summary>
		/// 生成一邊物品
		/// </summary>
		/// <param name="theReward">The reward.</param>
		private void GenerateOneReward(CommonRewardData theReward) {
			// Every case clones a prefab, parents it under the reward grid and resets its local
			// scale to one. Reward types with no case add no card.
			switch (theReward.RewardType) {
				//默认道具--福币/钻石/活力/mp/贡献度/VIP经验
				case CommonRewardType.Gold:
				case CommonRewardType.Diamond:
				case CommonRewardType.Honour:
				case CommonRewardType.Melten:
				case CommonRewardType.GuildGold:
				case CommonRewardType.VipValue:
					GameObject common = UnityEngine.Object.Instantiate(this._common);
					common.transform.SetParent(this._rewardList);
					common.transform.localScale = Vector3.one;
					common.GetComponent<IRewardSet>().SetThisRewardInfo(theReward);
					break;
				//装备
				case CommonRewardType.Equip:
					GameObject equip = UnityEngine.Object.Instantiate(this._equip);
					equip.transform.SetParent(this._rewardList);
					equip.transform.localScale = Vector3.one;
					equip.GetComponent<IRewardSet>().SetThisRewardInfo(theReward);
					break;
				//天赋
				case CommonRewardType.GeniusFrag:
					GameObject genius = UnityEngine.Object.Instantiate(this._genius);
					genius.transform.SetParent(this._rewardList);
					genius.transform.localScale = Vector3.one;
					genius.GetComponent<IRewardSet>().SetThisRewardInfo(theReward);
					break;
				//道具
				case CommonRewardType.Item:
					GameObject item = UnityEngine.Object.Instantiate(this._item);
					item.transform.SetParent(this._rewardList);
					item.transform.localScale = Vector3.one;
					item.GetComponent<IRewardSet>().SetThisRewardInfo(theReward);
					break;
				//时装
				case CommonRewardType.Fashion:
					GameObject fashion = UnityEngine.Object.Instantiate(this._fashion);
					fashion.transform.SetParent(this._rewardList);
					fashion.transform.localScale = Vector3.one;
					// Fashion cards take a FashionInfo, not the whole reward data.
					fashion.GetComponent<RewardFashionItemUI>().SetFashionItemInfo(theReward.fashion);
					break;
				//时装
				case CommonRewardType.FashionReward:
					GameObject fashionRewardCard = UnityEngine.Object.Instantiate(this._fashion);
					fashionRewardCard.transform.SetParent(this._rewardList);
					fashionRewardCard.transform.localScale = Vector3.one;
					// This reward carries only a reward id, so the FashionInfo is looked up
					// through FashionManager and then shown with the same fashion prefab.
					FashionInfo cachedFashion = FashionManager.Instance.GetFashionByRewardId(theReward.FashionReward.RewardId);
					fashionRewardCard.GetComponent<RewardFashionItemUI>().SetFashionItemInfo(cachedFashion);
					break;
				//宠物
				case CommonRewardType.PetFrag:
				// Pet fragments and whole pets share one prefab.
				case CommonRewardType.Pet:
					GameObject pet = UnityEngine.Object.Instantiate(this._pet);
					pet.transform.SetParent(this._rewardList);
					pet.transform.localScale = Vector3.one;
					pet.GetComponent<IRewardSet>().SetThisRewardInfo(theReward);
					break;
				// Jewels use the jewel prefab through IRewardSet, just like the generic cases.
				case CommonRewardType.Jewel:
					GameObject jewel = UnityEngine.Object.Instantiate(this._jewel);
					jewel.transform.SetParent(this._rewardList);
					jewel.transform.localScale = Vector3.one;
					jewel.GetComponent<IRewardSet>().SetThisRewardInfo(theReward);
					break;
			}
		}

		/// <summary>
		/// 关闭
		/// </summary>
		void Close(GameObject btn) {
			MMUIManager.Instance.CloseWindow("AdvTenRewardPopup");
			// This is sent after the window is closed.
			MessageManager.Instance.CastEvent("Adventure", "RefreshCachedEvents");
		}
	}
}
