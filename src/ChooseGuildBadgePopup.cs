/*
 * Shows a popup of eight guild badge icons and reports the chosen one through the message system.
 * OnInitialize registers for "Data" events, builds the icon grid under itemParent and wires the
 * clicks on the icons and the close button. It relies on LoadContent having already found
 * itemParent and closeBtn. A click on an icon casts a "Data" event carrying that icon's sprite
 * name, then closes the window by its name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using IxdeZo.Data;
using FensaVel;
using FensaVel.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class ChooseGuildBadgePopup : MMUIBaseWindow {

	
	private List<GameObject> iconList = new List<GameObject>();
	
	public GameObject iconPrefeb;
	
	private GameObject scrollView;
	
	private GameObject itemParent;
	
	private GameObject closeBtn;
	
	// Use this for initialization
	public override void  OnInitialize ()
	{
		base.OnInitialize ();
		Register ("Data");
		
		iconList.Clear();
		
		for (int i = 0 ; i < 8; i++)
		{
			GameObject go = Object.Instantiate (iconPrefeb) as GameObject;
			
			go.transform.parent = itemParent.transform;
			go.transform.localScale = new Vector3 (1,1,1);
			
			// Icons go four to a row, 121 units apart (242/2 is integer division), with rows 147
			// units apart; for i = 5 that gives x = -190 + 121 = -69 and y = 79 - 147 = -68.
			go.transform.localPosition = new Vector3(-190 + 242/2 * (i % 4), 79 - 147 * (i/4), 0);
			
			// Icon IDs are 1-based, so i = 0 gets ID 1.
			go.GetComponent<ChooseGuildIconButton>().InitIcon(i+1);
			
			iconList.Add(go);
		}
		
		foreach (GameObject item in iconList)
		{
			UIEventListener.Get(item).onClick = ChooseAnIcon;
		}
		
		UIEventListener.Get(closeBtn).onClick = OnCloseBtnClick;
	}
	
	
	public override void  OnWindowOpen (Hashtable hash, MMUIWindowInfo windowInfoData)
	{
		base.OnWindowOpen (hash, windowInfoData);
	}

	// Load UI contents
	public override void LoadContent()
	{	
		scrollView = MMUIHelper.FindDeepChild(gameObject, "Scroll View").gameObject;
		
		itemParent = MMUIHelper.FindDeepChild(gameObject, "itemParent").gameObject;
		
		closeBtn = MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject;
	}
	
	
	#region Message Event

	public void Register(string type)
	{
		Singleton<MessageManager>.Instance.AddListener(EventHandler, type);
	}
	
	public void Obsolete ()
	{
	}
	
	public void EventHandler(string key, Hashtable hash)
	{
		if (gameObject.activeSelf == false)
		{
			return;
		}
	}
	
	void ChooseAnIcon (GameObject button)
	{
		// The sprite name is the value that tells the listener of the "ChooseAnGuildIcon" event
		// which badge was picked.
		Singleton<MessageManager>.Instance.CastEvent ("Data", 1, button.GetComponent<UISprite>().spriteName, "ChooseAnGuildIcon");
		Singleton<MMUIManager>.Instance.CloseWindow ("ChooseGuildBadgePopup");
			
	}
	
	void OnCloseBtnClick (GameObject button)
	{
		Singleton<MMUIManager>.Instance.CloseWindow ("ChooseGuildBadgePopup");
	}
	#endregion

}
