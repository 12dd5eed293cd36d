/*
 * Shows one mail in a popup and lets the player claim it. When the window opens, it reads the mail
 * MailBoxManager is currently reading and fills the title, body, send time and sender labels. It
 * also builds one reward icon per attachment under ItemParent. LoadContent looks up the labels and
 * buttons by child name, and OnInitialize wires the buttons, so both must have run before a mail
 * is shown. Icons from the previous mail are kept in MailItemObjectList and destroyed on each
 * refresh. Claiming passes the mail to MailBoxManager and closes the popup.
 */
using System.Collections;
using System.Collections.Generic;
using FensaVel.UI;
using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    public class OpenMailUI : MMUIBaseWindow
    {
        /// <summary>
        /// Reward icon prefabs, picked by reward type in RefreshOpenMailWindowUI. MailItemC is used
        /// for Gold, Diamond, Melten, Honour and CourageEssence. MailItemE is for Equip and
        /// Fashion, MailItemG for Genius and GeniusFrag, MailItemI for Item, MailItemP for Pet and
        /// PetFrag, and MailItemJ for Jewel.
        /// </summary>
        public GameObject MailItemC;
        public GameObject MailItemE;
        public GameObject MailItemG;
        public GameObject MailItemI;
        public GameObject MailItemP;
        public GameObject MailItemJ;
        private GameObject TitleLabel;
        private GameObject MainTextLabel;
        private GameObject DateLabel;
        private GameObject SenderNameLabel;
        private GameObject RecieveButton;
        private GameObject CloseButton;
        private GameObject ItemParent;

        /// <summary>
        /// The mail shown now. It is set on every refresh, and the receive button checks it and
        /// passes it on.
        /// </summary>
        public MailData CurrentMailData;
        /// <summary>
        /// Icons created for the current mail, kept so the next refresh can destroy them before
        /// building new ones.
        /// </summary>
        private List<GameObject> MailItemObjectList = new List<GameObject>();

        public void Register(string type)
        {
            Singleton<MessageManager>.Instance.AddListener(EventHandler, type);
        }

        public void Obsolete()
        {
        }

        //接受消息
        public void EventHandler(string key, Hashtable hash)
        {
        }

        public override void LoadContent()
        {
            // Child lookups by name. These names must match the popup's hierarchy, and
            // OnInitialize and every later refresh use the fields they fill.
            TitleLabel = MMUIHelper.FindDeepChild(this.gameObject, "TitleLabel").gameObject;
            DateLabel = MMUIHelper.FindDeepChild(this.gameObject, "DateLabel").gameObject;
            MainTextLabel = MMUIHelper.FindDeepChild(this.gameObject, "MainLabel").gameObject;
            RecieveButton = MMUIHelper.FindDeepChild(this.gameObject, "ReceiveButton").gameObject;
            CloseButton = MMUIHelper.FindDeepChild(this.gameObject, "CloseButton").gameObject;
            SenderNameLabel = MMUIHelper.FindDeepChild(this.gameObject, "SenderLabel").gameObject;
            ItemParent = MMUIHelper.FindDeepChild(this.gameObject, "ItemParent").gameObject;
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            // Relies on LoadContent having already found CloseButton and RecieveButton.
            UIEventListener.Get(CloseButton).onClick = OnCloseButtonClick;
            UIEventListener.Get(RecieveButton).onClick = OnRecieveButtonClick;
        }

        private void OnCloseButtonClick(GameObject button)
        {
            Singleton<MMUIManager>.Instance.CloseWindow("OpenMailPopup");
        }

        private void OnRecieveButtonClick(GameObject button)
        {
            // A mail already claimed is ignored and the popup stays open. Only an unclaimed mail
            // is sent to MailBoxManager, after which the window closes.
            if(CurrentMailData.IsReceived)
            {
                return;
            }
            Singleton<MailBoxManager>.Instance.TryReceiveAMail(CurrentMailData);
            Singleton<MMUIManager>.Instance.CloseWindow("OpenMailPopup");
        }
            
        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash,windowInfoData);
            // The mail comes from MailBoxManager, not from the open hash, so BeingReadingMail must
            // be set before this window opens.
            RefreshOpenMailWindowUI(Singleton<MailBoxManager>.Instance.BeingReadingMail);
        }

        public void RefreshOpenMailWindowUI(MailData thisMail)
        {
            // Removes the icons of the mail shown before. Without this, reopening the popup would
            // stack the old icons under the new ones. Unity's Destroy takes effect at the end of
            // the frame, while the list is emptied at once.
            for (int i = 0; i < MailItemObjectList.Count; i++)
            {
                Destroy(MailItemObjectList[i]);
            }
            MailItemObjectList.Clear();
            CurrentMailData = thisMail;
            TitleLabel.GetComponent<UILabel>().text = thisMail.MailTitle;
            MainTextLabel.GetComponent<UILabel>().text = thisMail.MailText;
            DateLabel.GetComponent<UILabel>().text = thisMail.SendTime;
            SenderNameLabel.GetComponent<UILabel>().text = thisMail.SenderName;

            // Each reward's icon x position comes from its index k in RewardInMailList: slots are
            // 111 apart, starting at -196. So k = 0 sits at -196, k = 2 at 26 and k = 4 at 248. A
            // reward whose type matches no branch creates nothing, so its slot stays empty.
            for (int k = 0; k < thisMail.RewardInMailList.Count; k++)
            {
                CommonRewardType tempCommonReward = thisMail.RewardInMailList[k].RewardType;
                if (tempCommonReward == CommonRewardType.Gold || tempCommonReward == CommonRewardType.Diamond ||
                    tempCommonReward == CommonRewardType.Melten || tempCommonReward == CommonRewardType.Honour ||
                    tempCommonReward == CommonRewardType.CourageEssence)
                {
                    // Every icon is parented under ItemParent with unit scale and a fixed y of
                    // -69, so all icons sit on one row. The same steps repeat in each branch; only
                    // the prefab changes.
                    GameObject mailOneItem = (GameObject)GameObject.Instantiate(MailItemC);
                    mailOneItem.transform.parent = ItemParent.transform;
                    mailOneItem.transform.localPosition = new Vector3(- 196 + 111 * k, -69.0f, 0);
                    mailOneItem.transform.localScale = new Vector3(1, 1, 1);

                    MailItemUI mailOneItemUI = mailOneItem.GetComponent<MailItemUI>();
                    mailOneItemUI.InitialMailItem(thisMail.RewardInMailList[k]);
                    // The icon is filled from its reward entry and given a depth of 5. It is then
                    // tracked so the next refresh can clean it up.
                    mailOneItemUI.UpdateDepth(5);
                    MailItemObjectList.Add(mailOneItem);
                }
                else if (tempCommonReward == CommonRewardType.Genius || tempCommonReward == CommonRewardType.GeniusFrag)
                {
                    GameObject mailOneItem = (GameObject)GameObject.Instantiate(MailItemG);
                    mailOneItem.transform.parent = ItemParent.transform;
                    mailOneItem.transform.localPosition = new Vector3( - 196 + 111 * k, -69.0f, 0);
                    mailOneItem.transform.localScale = new Vector3(1, 1, 1);

                    MailItemUI mailOneItemUI = mailOneItem.GetComponent<MailItemUI>();
                    mailOneItemUI.InitialMailItem(thisMail.RewardInMailList[k]);
                    mailOneItemUI.UpdateDepth(5);
                    MailItemObjectList.Add(mailOneItem);
                }
                else if (tempCommonReward == CommonRewardType.Equip || tempCommonReward == CommonRewardType.Fashion)
                {
                    GameObject mailOneItem = (GameObject)GameObject.Instantiate(MailItemE);
                    mailOneItem.transform.parent = ItemParent.transform;
                    mailOneItem.transform.localPosition = new Vector3(- 196 + 111 * k, -69.0f, 0);
                    mailOneItem.transform.localScale = new Vector3(1, 1, 1);

                    MailItemUI mailOneItemUI = mailOneItem.GetComponent<MailItemUI>();
                    mailOneItemUI.InitialMailItem(thisMail.RewardInMailList[k]);
                    mailOneItemUI.UpdateDepth(5);
                    MailItemObjectList.Add(mailOneItem);
                }
                else if (tempCommonReward == CommonRewardType.Item)
                {
                    GameObject mailOneItem = (GameObject)GameObject.Instantiate(MailItemI);
                    mailOneItem.transform.parent = ItemParent.transform;
                    mailOneItem.transform.localPosition = new Vector3(- 196 + 111 * k, -69.0f, 0);
                    mailOneItem.transform.localScale = new Vector3(1, 1, 1);

                    MailItemUI mailOneItemUI = mailOneItem.GetComponent<MailItemUI>();
                    mailOneItemUI.InitialMailItem(thisMail.RewardInMailList[k]);
                    mailOneItemUI.UpdateDepth(5);
                    MailItemObjectList.Add(mailOneItem);
                }
                else if (tempCommonReward == CommonRewardType.Pet || tempCommonReward == CommonRewardType.PetFrag)
                {
                    GameObject mailOneItem = (GameObject)GameObject.Instantiate(MailItemP);
                    mailOneItem.transform.parent = ItemParent.transform;
                    mailOneItem.transform.localPosition = new Vector3( - 196 + 111 * k, -69.0f, 0);
                    mailOneItem.transform.localScale = new Vector3(1, 1, 1);

                    MailItemUI mailOneItemUI = mailOneItem.GetComponent<MailItemUI>();
                    mailOneItemUI.InitialMailItem(thisMail.RewardInMailList[k]);
                    mailOneItemUI.UpdateDepth(5);
                    MailItemObjectList.Add(mailOneItem);
                }
                else if (tempCommonReward == CommonRewardType.Jewel)
                {
                    GameObject mailOneItem = (GameObject)GameObject.Instantiate(MailItemJ);
                    mailOneItem.transform.parent = ItemParent.transform;
                    mailOneItem.transform.localPosition = new Vector3( -196 + 111 * k, -69.0f, 0);
                    mailOneItem.transform.localScale = new Vector3(1, 1, 1);

                    MailItemUI mailOneItemUI = mailOneItem.GetComponent<MailItemUI>();
                    mailOneItemUI.InitialMailItem(thisMail.RewardInMailList[k]);
                    mailOneItemUI.UpdateDepth(5);
                    MailItemObjectList.Add(mailOneItem);
                }
            }
        }
    }
}
