/*
 * Shows the guild battle store page, using the item list, refresh price and soul coin count held
 * by the store and battle manager singletons. Awake finds the child widgets by name, wires the
 * back, guild coin and refresh buttons, and subscribes EventHandler to "Data" messages. Messages
 * are acted on only while this object is active and "StoreWindow" is open. "RefreshBattleStore"
 * rebuilds every item cell, while "SoulCoin" and "SoldBattleStoreItem" only update the labels and
 * the existing cells kept in theList.
 */
using UnityEngine;
using System.Collections;
using FensaVel.UI;
using FensaVel;
using System.Collections.Generic;
using IxdeZo;
using IxdeZo.Data;
using IxdeZo.UI;

public class BattleStorePageUI : MonoBehaviour {
	private GameObject btn_back;
	private UILabel label_guildCoin;
	private GameObject btn_guildCoin;

	private Transform content;
	private UILabel label_refreshPrice;
	private GameObject btn_refresh;

	/// <summary>
	/// Prefab for one store cell; it must carry a BattleStoreItemUI component, since GenerateItems
	/// fetches that component from every copy.
	/// </summary>
	public GameObject StoreItem;

	/// <summary>
	/// Cells built by the last GenerateItems call, so RefreshItems can update them without
	/// rebuilding; cleared whenever the cells are rebuilt.
	/// </summary>
	private List<BattleStoreItemUI> theList = new List<BattleStoreItemUI>();

	public void Register(string type) {
		Singleton<MessageManager>.Instance.AddListener(EventHandler, type);
	}
	
	/// <summary>
	/// Removes the handler from the "Data" channel, the channel Awake subscribes to, so a destroyed
	/// page receives no more messages.
	/// </summary>
	public void Obsolete() {
		Singleton<MessageManager>.Instance.RemoveListener(EventHandler, "Data");
	}

	void OnDestroy() {
		Obsolete();
	}
	
	public void EventHandler(string key, Hashtable hash) {
		if (this.gameObject.activeSelf && Singleton<MMUIManager>.Instance.IsWindowOpen("StoreWindow")) {

			if (key == "RefreshBattleStore") {
				RefreshLabel();
				GenerateItems();
			}

			if (key == "SoulCoin" || key == "SoldBattleStoreItem") {
				RefreshLabel();
				RefreshItems();
			}
		}
	}

	void Awake() {
		LoadContent();

		// Closes the store, then returns to the window that opened it if
		// StoreWindowUI.sourceWindowKey is set, clearing the key so a later back press does not
		// reuse it; otherwise it falls back to "CastleWindow".
		UIEventListener.Get(btn_back).onClick = (go) =>
		{
			Singleton<MMUIManager>.Instance.CloseWindow("StoreWindow");
			
			if (string.IsNullOrEmpty(StoreWindowUI.sourceWindowKey))
			{
				Singleton<MMUIManager>.Instance.OpenWindow("CastleWindow");
			}
			else
			{
				Singleton<MMUIManager>.Instance.OpenWindow(StoreWindowUI.sourceWindowKey);
				StoreWindowUI.sourceWindowKey = string.Empty;
			}

		};

		// Guild members get the guild main data loaded; others get the create/join window if the
		// guild module is unlocked, or else a short message quoting the guild module's unlock
		// stage.
		UIEventListener.Get (btn_guildCoin).onClick = (go) => {
			if(Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.IsInGuild){
				Singleton<GuildDataManager>.Instance.InitGuildMainData();
			}else{
				if(Singleton<FensaVel.Guider.GuiderManager>.Instance.UnlockedModuleList.Contains(FensaVel.Guider.ModuleEnum.Guild)){
					Singleton<MMUIManager>.Instance.OpenWindow("GuildCreateJoinWindow");
				}else{
					MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_454", Singleton<FensaVel.Guider.GuiderManager>.Instance.AllModuleUnlockData[FensaVel.Guider.ModuleEnum.Guild].UnlockStage.ToString()));
				}
			}
		};

		Register("Data");

		UIEventListener.Get(btn_refresh).onClick = RefreshStore;
	}

	private void LoadContent() {
		btn_back = MMUIHelper.FindDeepChild(gameObject,"btn_back").gameObject;
		label_guildCoin = MMUIHelper.FindDeepChild<UILabel> (this.gameObject, "label_guildCoin");
		content = MMUIHelper.FindDeepChild(gameObject,"content");
		label_refreshPrice = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_refreshPrice");
		btn_refresh = MMUIHelper.FindDeepChild(gameObject,"btn_refresh").gameObject;
		btn_guildCoin = MMUIHelper.FindDeepChild(gameObject,"btn_guildCoin").gameObject;
	}

	public void RefreshUI(){
		GenerateItems ();
		RefreshLabel ();
	}

	private void RefreshStore(GameObject btn){
		Singleton<GuildBattleStoreManager>.Instance.RefreshStore ();
	}

	public void RefreshLabel(){
		// A price of zero shows a localized text in place of the number.
		if(Singleton<GuildBattleStoreManager>.Instance.BattleStoreRefreshPrice == 0){
			label_refreshPrice.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_32");
		}else{
			label_refreshPrice.text = Singleton<GuildBattleStoreManager>.Instance.BattleStoreRefreshPrice.ToString();
		}
		label_guildCoin.text = Singleton<GuildBattleManager>.Instance.MySoulCoinNumber.ToString ();
	}

	public void GenerateItems(){
		// Old cells are destroyed and the scroll view reset before rebuilding, so stale cells and
		// scroll offsets do not survive a store refresh.
		MMUIHelper.DestroyAllChildren (content);
		content.GetComponent<UIScrollView> ().ResetPosition ();
		theList.Clear ();
		for(int i=0; i< Singleton<GuildBattleStoreManager>.Instance.AllBattleStoreItemInfo.Count; i++){
			Vector3 pos = new Vector3 (-230, 97, 0);
			GameObject g = GameObject.Instantiate(StoreItem) as GameObject;
			g.transform.parent = content;
			g.transform.localScale = Vector3.one;
			// Entry i+1 is used for loop index i, so the entries read run from 1 to Count.
			g.GetComponent<BattleStoreItemUI>().SetStoreItem(Singleton<GuildBattleStoreManager>.Instance.AllBattleStoreItemInfo[i+1]);
			// Cells fill two rows, column by column, from (-230, 97): the column is i/2 at 220
			// apart and the row is i%2 at 315 down. For example, i = 3 gives column 1 and row 1,
			// so the cell lands at (-10, -218, 0).
			g.transform.localPosition = pos + new Vector3 (220*(i / 2), -315*(i%2), 0);
			theList.Add(g.GetComponent<BattleStoreItemUI>());
		}
	}

	public void RefreshItems(){
		if(theList.Count != 0){
			theList.ForEach((t)=>{
				t.RefreshUI();
			});
		}
	}
	
}
