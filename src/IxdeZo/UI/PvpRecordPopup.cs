/*
 * Shows the recent PvP match history. Every open rebuilds the scroll list from PvpManager's record
 * list, wrapping each record in PvpRecordData, and the list's callback binds each row widget
 * through its PlayerRecordItem. The close button shuts the window by its name.
 */
using IxdeZo.Data;
using System.Collections;
using System.Collections.Generic;
using FensaVel;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
	public class PvpRecordPopup : MMUIBaseWindow
	{
		
		private GameObject btn_close;
		//最近记录
		private LoopScrollView contentPanel;
		
		public override void OnInitialize ()
		{
			base.OnInitialize ();
			UIEventListener.Get(btn_close).onClick = ClosePage;
		}
		public override void LoadContent ()
		{

			btn_close = MMUIHelper.FindDeepChild(this.gameObject, "btn_close").gameObject;
			contentPanel = MMUIHelper.FindDeepChild<LoopScrollView>(this.gameObject, "contentPanel");
		}
		public override void OnWindowOpen (System.Collections.Hashtable hash, MMUIWindowInfo windowInfoData)
		{
			base.OnWindowOpen (hash, windowInfoData);
			
			// Rebuilding on every open picks up any records added while the window was closed.
			RefreshRecord();
		}
		public void ClosePage(GameObject btn)
		{	
			Singleton<MMUIManager>.Instance.CloseWindow("PvpRecordPopup");
		}
		
		public void RefreshRecord()
		{
			List<LoopItemData> heroListData = new List<LoopItemData>();
			List<PvpRecordInfo> RecordList;
			RecordList = PvpManager.Instance.RecordList;
			
			for(int i = 0; i < RecordList.Count; i++)
			{
				PlayerRecordItem.PvpRecordData data = new PlayerRecordItem.PvpRecordData(RecordList[i]);
				heroListData.Add(data);
			}
			// OnInitHeroData is passed as the per-item callback. It expects every item to be a
			// PvpRecordData, which the loop above guarantees.
			contentPanel.CommonInitOrReset(heroListData, OnInitHeroData);
		}
		
		private void OnInitHeroData(LoopItemObject heroData,LoopItemData itemData)
		{
			PlayerRecordItem.PvpRecordData data = itemData as PlayerRecordItem.PvpRecordData;
			PlayerRecordItem item = heroData.widget.GetComponent<PlayerRecordItem>();
			item.SetRecordInfo(data.thisRecord);
		}
	}
}
