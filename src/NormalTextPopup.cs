/*
 * A message popup that shows an optional title and content, sizes its background sprites from the
 * content label, and can show a second "go" button that runs a caller's "yesAction". Both buttons
 * lead to ClosePage, so a stored action runs whichever button closes the popup. The action is
 * cleared on every open.
 */
using System;
using UnityEngine;
using System.Collections;
using IxdeZo.Data;

public class NormalTextPopup : FensaVel.UI.MMUIBaseWindow
{
	//save ui component
	UILabel label_title;
	GameObject btn_close;
	UILabel label_content;
    GameObject contentBg;
    GameObject innerBg;
    GameObject btn_go;
    private Action CloseCallBack = null;

    public override void LoadContent()
    {
		label_title=FensaVel.UI.MMUIHelper.FindDeepChild<UILabel> (gameObject,"label_title");
		btn_close= FensaVel.UI.MMUIHelper.FindDeepChild(gameObject,"btn_close").gameObject;
		label_content=FensaVel.UI.MMUIHelper.FindDeepChild<UILabel> (gameObject,"label_content");
        contentBg = FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "contentBg").gameObject;
        innerBg = FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "innerBg").gameObject;
        btn_go = FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "btn_go").gameObject;
    }

    public override void OnInitialize()
    {
        base.OnInitialize();

        UIEventListener.Get(btn_close).onClick = ClosePage;
        UIEventListener.Get(btn_go).onClick = ClosePage;
    }

    public override void OnWindowOpen(System.Collections.Hashtable hash, FensaVel.UI.MMUIWindowInfo windowInfoData)
    {
        // Cleared before anything else so an action from an earlier open never runs on a later
        // close.
        CloseCallBack = null;
        base.OnWindowOpen(hash, windowInfoData);
        if(hash.Contains("Content"))
            label_content.text = hash["Content"].ToString();
		if(hash.Contains("Title"))
			label_title.text = hash["Title"].ToString();

        if (hash.Contains("yesAction"))
        {
            // Heights are integers. A content label 100 high gives contentBg 107 and innerBg 272,
            // placed at y 136. Without "yesAction", innerBg is 215 and integer division places it
            // at y 107.
            contentBg.GetComponent<UIWidget>().height = label_content.GetComponent<UIWidget>().height/2 + 57;
            innerBg.GetComponent<UIWidget>().height = contentBg.GetComponent<UIWidget>().height + 165;
            innerBg.transform.localPosition = new Vector3(0, innerBg.GetComponent<UIWidget>().height / 2 * 1, 0);
            btn_go.gameObject.SetActive(true);
            CloseCallBack = hash["yesAction"] as Action;
            
        }
        else
        {
            contentBg.GetComponent<UIWidget>().height = label_content.GetComponent<UIWidget>().height / 2 + 57;
            // The smaller extra height (108 rather than 165) leaves out the space taken by btn_go,
            // which is hidden in this branch.
            innerBg.GetComponent<UIWidget>().height = contentBg.GetComponent<UIWidget>().height + 108;
            innerBg.transform.localPosition = new Vector3(0, innerBg.GetComponent<UIWidget>().height / 2 * 1, 0);
            btn_go.gameObject.SetActive(false);
        }
        // Only the key's presence matters. With "BlockGame" and no "yesAction", neither button is
        // visible.
        if (hash.Contains("BlockGame"))
        {
            btn_close.SetActive(false);
        }
        else
        {
            btn_close.SetActive(true);
        }
    }

    public void ClosePage(GameObject btn)
    {
        // The action runs before the window closes.
        if (CloseCallBack != null)
            CloseCallBack();
          FensaVel.UI.MMUIManager.Instance.CloseWindow("NormalTextPopup");
    }
}
