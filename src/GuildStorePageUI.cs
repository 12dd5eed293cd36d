/*
 * Shows the guild store page inside StoreWindow, with guild gold, the refresh price and a two-row
 * grid of store items. Awake finds the widgets, hooks the back, coin and refresh buttons, and
 * subscribes to the "Data" channel, and OnDestroy removes that subscription. Messages count only
 * while this page is active and StoreWindow is open. "RefreshGuildStore" rebuilds every item
 * object. "GuildGold" and "SoldGuildStoreItem" redraw the existing items in place through theList.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using FensaVel.UI;
using UnityEngine;
using IxdeZo;
using IxdeZo.Data;
using IxdeZo.UI;

public class GuildStorePageUI : MonoBehaviour
{
	private GameObject btn_back;
	private UILabel label_guildCoin;
	private GameObject btn_guildCoin;
	private Transform content;
	private UILabel label_refreshPrice;
	private GameObject btn_refresh;
	/// <summary>
	/// The prefab must carry a GuildStoreItemUI component, which GenerateItems reads from each
	/// copy.
	/// </summary>
	public GameObject StoreItem;
	/// <summary>
	/// Holds the item components in creation order, and GenerateItems clears it whenever the
	/// children are destroyed.
	/// </summary>
	private List<GuildStoreItemUI> theList = new List<GuildStoreItemUI>();	
	
	public void Register(string type)
	{
		MessageManager.Instance.AddListener(this.EventHandler, type);
	}
	
	public void Obsolete()
	{
	}
	
	public void EventHandler(string key, Hashtable hash)
	{
		if (!this.gameObject.activeSelf)
		{
			return;
		}

		if(!MMUIManager.Instance.IsWindowOpen("StoreWindow"))
		{
			return;
		}
		
		if (key == "RefreshGuildStore")
		{
			this.RefreshLabel();
			this.GenerateItems();
		}
		// The keys differ, so at most one of the two branches runs for a message.
		if (key == "GuildGold"||key=="SoldGuildStoreItem")
		{
			this.RefreshLabel();
			this.RefreshItems();
		}
	}
	
	private void Awake()
	{
		this.LoadContent();
		UIEventListener.Get(this.btn_back).onClick = delegate(GameObject go)
		{
			MMUIManager.Instance.CloseWindow("StoreWindow");
			// Back returns to the window recorded in StoreWindowUI.sourceWindowKey, or to
			// CastleWindow if none is recorded. The key is cleared after use, so the next back
			// goes to CastleWindow.
			if (string.IsNullOrEmpty(StoreWindowUI.sourceWindowKey))
			{
				MMUIManager.Instance.OpenWindow("CastleWindow");
			}
			else
			{
				MMUIManager.Instance.OpenWindow(StoreWindowUI.sourceWindowKey);
				StoreWindowUI.sourceWindowKey = string.Empty;
			}
		};
		
		UIEventListener.Get(this.btn_guildCoin).onClick = delegate(GameObject go)
		{
			if (GuildDataManager.Instance.MyCurrentGuildStatus.IsInGuild)
			{
				GuildDataManager.Instance.InitGuildMainData();
			}
			else
			{
				MMUIManager.Instance.OpenWindow("GuildCreateJoinWindow");
			}
		};
		
		this.Register("Data");
		UIEventListener.Get(this.btn_refresh).onClick = this.RefreshStore;

	}
	
	private void OnDestroy()
	{
		// This matches the Register("Data") call in Awake.
		MessageManager.Instance.RemoveListener(this.EventHandler, "Data");
	}
	
	private void LoadContent()
	{
		this.btn_back = MMUIHelper.FindDeepChild(this.gameObject, "btn_back").gameObject;
		this.label_guildCoin = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_guildCoin");
		this.content = MMUIHelper.FindDeepChild(this.gameObject, "content");
		this.label_refreshPrice = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_refreshPrice");
		this.btn_refresh = MMUIHelper.FindDeepChild(this.gameObject, "btn_refresh").gameObject;
		this.btn_guildCoin = MMUIHelper.FindDeepChild(this.gameObject, "btn_guildCoin").gameObject;
	}
	
	public void RefreshUI()
	{
		this.GenerateItems();
		this.RefreshLabel();
	}


	private void RefreshStore(GameObject btn)
	{
		GuildStoreManager.Instance.RefreshStore();
	}
	
	public void RefreshLabel()
	{
		// A price of 0 shows the LOCAL_TEXT_CS_114 text instead of "0".
		if (GuildStoreManager.Instance.GuildRefreshPrice == 0)
		{
			this.label_refreshPrice.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_114");
		}
		else
		{
			this.label_refreshPrice.text = GuildStoreManager.Instance.GuildRefreshPrice.ToString();
		}
		this.label_guildCoin.text = GuildDataManager.Instance.MyGuildGoldNumber.ToString();
	}

	public void GenerateItems()
	{
		// Old item objects and their list entries are removed before rebuilding, so repeated
		// messages do not stack up duplicates.
		MMUIHelper.DestroyAllChildren(content);
		content.GetComponent<UIScrollView>().ResetPosition();
		this.theList.Clear();
		for (int i = 0; i < GuildStoreManager.Instance.AllGuildStoreInfo.Count; i++)
		{
			Vector3 offset = new Vector3(-230f, 97f, 0);
			GameObject item = Instantiate(StoreItem) as GameObject;
			item.transform.parent = content;
			item.transform.localScale = Vector3.one;
			// Entries are looked up by i + 1, so the keys 1 to Count must all be present in
			// AllGuildStoreInfo.
			item.GetComponent<GuildStoreItemUI>().SetStoreItem(GuildStoreManager.Instance.AllGuildStoreInfo[i + 1]);
			// Items fill columns of two: i / 2 picks the column and i % 2 the row. For example, i
			// = 3 gives (-230 + 220, 97 - 315) = (-10, -218), and i = 2 gives (-10, 97).
			item.transform.localPosition = offset + new Vector3(220f * (i / 2), -315f * (i % 2), 0);
			this.theList.Add(item.GetComponent<GuildStoreItemUI>());
		}
	}
	
	public void RefreshItems()
	{
		// The list is empty until GenerateItems has run, and then no item is redrawn.
		if (this.theList.Count == 0)
		{
			return;
		}
		
		theList.ForEach(delegate(GuildStoreItemUI t)
		{
			t.RefreshUI();
		});
	}
	
}
