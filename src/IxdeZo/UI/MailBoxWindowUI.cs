/*
 * Runs the mailbox window. Opening it asks the mail manager for server data. The list is filled
 * only when a "RecieveAMail" or "ZeroMail" message arrives on the "Data" channel while the window
 * is active. Each refresh wraps the current mails in MailShowData items and hands them, together
 * with a row callback, to the loop scroll view, which reuses row widgets. "Claim all" passes the
 * request to the manager, and the window then waits for the next message to redraw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using IxdeZo.Data;
using FensaVel;
using FensaVel.UI;

namespace IxdeZo.UI
{
    //a data flow with the column goes
    public class MailShowData : LoopItemData
    {
        public MailData thisMail;
        public MailShowData(MailData inMail)
        {
            thisMail = inMail;
        }
    }
    public class MailBoxWindowUI : MMUIBaseWindow
    {
        public GameObject MailDataColumn;
        GameObject ItemParent;
        GameObject CloseButton;
        GameObject RecieveAllButton;
        LoopScrollView ScrollContent;
        GameObject EmptyInfo;

        List<GameObject> MailDataObjectList = new List<GameObject>();

        #region base api

        public void Register(string type)
        {

            MessageManager.Instance.AddListener(EventHandler, type);
        }
        public void Obsolete()
        {
            MessageManager.Instance.RemoveListener(EventHandler, "Data");
        }

        void OnDestroy()
        {
            Obsolete();
        }

        public void EventHandler(string key, Hashtable hash)
        {
            if (key == "RecieveAMail" && this.gameObject.activeSelf)
            {
                RefreshMailBoxUI();
            }
            if (key == "ZeroMail" && this.gameObject.activeSelf)
            {
                RefreshMailBoxUI();
            }
        }
        public override void OnInitialize()
        {
            base.OnInitialize();
            Register("Data");
            UIEventListener.Get(RecieveAllButton).onClick = OnRecieveAllButtonClick;
            UIEventListener.Get(CloseButton).onClick = OnCloseButtonClick;
        }
        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // The window does not draw here. Drawing waits for the manager's reply message,
            // handled in EventHandler.
            MailBoxManager.Instance.AskForServerData();
        }
        #endregion

        #region function

        void OnCloseButtonClick(GameObject button)
        {
            MMUIManager.Instance.CloseWindow("MailBoxPopup");
        }
        void OnRecieveAllButtonClick(GameObject button)
        {
            // Only sends the request. The list updates when the manager posts one of the messages
            // handled above.
            MailBoxManager.Instance.TryReceiveAllMails();
        }

        public override void LoadContent()
        {
            CloseButton = MMUIHelper.FindDeepChild(this.gameObject, "CloseButton").gameObject;
            RecieveAllButton = MMUIHelper.FindDeepChild(this.gameObject, "RecieveAllButton").gameObject;
            ItemParent = MMUIHelper.FindDeepChild(this.gameObject, "ItemParent").gameObject;
            ScrollContent = MMUIHelper.FindDeepChild<LoopScrollView>(this.gameObject, "MailBoxScroll");
            EmptyInfo = MMUIHelper.FindDeepChild(this.gameObject, "EmptyInfo").gameObject;
        }
        //method: refresh and then load the scroll
        public void RefreshMailsInScroll()
        {
            List<LoopItemData> tempDataList = new List<LoopItemData>();
            List<MailData> dataList = new List<MailData>();

            dataList = MailBoxManager.Instance.CurrentMailDataList;

            //must use reverse order
            for (int index = dataList.Count - 1; index >= 0; index--)
            {
                MailShowData temp = new MailShowData(dataList[index]);
                tempDataList.Add(temp);
            }
            // Rebuilds or resets the view with these items. The view calls OnInitMailsInScrollData
            // for each row widget it binds.
            ScrollContent.CommonInitOrReset(tempDataList, OnInitMailsInScrollData);

        }
        //a delegate for init the mail column
        void OnInitMailsInScrollData(LoopItemObject mailColumn, LoopItemData itemData)
        {

            MailShowData tempData = itemData as MailShowData;
            // Each row widget is expected to carry a MailColumnUI, which fills itself from the
            // mail.
            MailColumnUI tempColumn = mailColumn.widget.GetComponent<MailColumnUI>();

            tempColumn.InitializeMailColumn(tempData.thisMail);
        }
        //总方法，刷新岛邮箱
        public void RefreshMailBoxUI()
        {
            this.RefreshMailsInScroll();
            // The empty-box notice is shown only when the manager's list has no mails.
            EmptyInfo.SetActive(false);
            if (MailBoxManager.Instance.CurrentMailDataList.Count == 0)
            {
                EmptyInfo.SetActive(true);
            }
        }


        #endregion

    }
}
