/*
 * Lets the player pick one of three red packet sizes and send it, either to the guild room or to
 * the regular chat room depending on ChatRoomDataManager.isInGuildRoom. LoadContent finds the
 * widgets by node name, OnInitialize routes every button to OnButtonClick, and each OnWindowOpen
 * runs Init. Init fills the three columns from UniData settings and resets the choice to small.
 * The choice lives in currentPackMode. On send, that mode decides which UniData diamond total,
 * packet count and VIP requirement are checked against the player before the send call.
 */
using System;
using UnityEngine;
using System.Collections;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
	public class RedPackSendPopupUI : MMUIBaseWindow 
    {
        private GameObject normalPackTitle;
        private GameObject guildPackTitle;
        private GameObject closeBtn;
        private GameObject smallPackColumn;
        private GameObject middlePackColumn;
        private GameObject largePackColumn;
        private UIInput InputField;
        private GameObject helpBtn;
        private GameObject sendBtn;

        /// <summary>
        /// Selected size: 1 is small, 2 is middle, 3 is large. It is written only by the ChoosePack
        /// methods, so it stays within 1 to 3.
        /// </summary>
        int currentPackMode = 1;


		/// <summary>
		/// Relies on the fields set in LoadContent. All six buttons share one handler that
		/// dispatches on the GameObject's name.
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();
            UIEventListener.Get(closeBtn).onClick = OnButtonClick;
            UIEventListener.Get(smallPackColumn).onClick = OnButtonClick;
            UIEventListener.Get(middlePackColumn).onClick = OnButtonClick;
            UIEventListener.Get(largePackColumn).onClick = OnButtonClick;
            UIEventListener.Get(helpBtn).onClick = OnButtonClick;
            UIEventListener.Get(sendBtn).onClick = OnButtonClick;
		}
		
        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            Init();
        }

        public override void LoadContent()
        {
            normalPackTitle = MMUIHelper.FindDeepChild(this.gameObject, "topTitleNormal").gameObject;
            guildPackTitle = MMUIHelper.FindDeepChild(this.gameObject, "topTitleGuild").gameObject;
            closeBtn = MMUIHelper.FindDeepChild(this.gameObject, "closebtn").gameObject;
            smallPackColumn = MMUIHelper.FindDeepChild(this.gameObject, "pack_s").gameObject;
            middlePackColumn = MMUIHelper.FindDeepChild(this.gameObject, "pack_m").gameObject;
            largePackColumn = MMUIHelper.FindDeepChild(this.gameObject, "pack_l").gameObject;
            InputField = MMUIHelper.FindDeepChild(this.gameObject, "InputField").gameObject.GetComponent<UIInput>();
            helpBtn = MMUIHelper.FindDeepChild(this.gameObject, "helpBtn").gameObject;
            sendBtn = MMUIHelper.FindDeepChild(this.gameObject, "sendBtn").gameObject;
        }

		/// <summary>
		/// Dispatch is by the clicked object's name, so these strings must equal the node names
		/// looked up in LoadContent. For example, the close button's node is "closebtn", not the
		/// field name closeBtn.
		/// </summary>
		public void OnButtonClick(GameObject btn)
        {
            switch (btn.name)
            {
                case "closebtn":
                    MMUIManager.Instance.CloseWindow("RedPackSendPopup");
                    break;

                case "pack_s":
                    ChoosePack_s();
                    break;

                case "pack_m":
                    ChoosePack_m();
                    break;

                case "pack_l":
                    ChoosePack_l();
                    break;

                case "helpBtn":
                    MessageHelper.ShowNormalText(LocalizationHelper.FormatString("LOCAL_TEXT_CS_515"), LocalizationHelper.FormatString("LOCAL_TEXT_CS_516"));
                    break;

                case "sendBtn":
                    int totalDiamond = 0;
                    int totalNum = 0;
                    int needVipLevel = 0;
                    // The message text is passed on unchanged; there is no length or emptiness
                    // check here.
                    string label = InputField.value;
					RedPackTypeEnum redpackType = RedPackTypeEnum.small;

                    // Both player values are cast to int before comparison, as are the UniData
                    // settings below.
                    int currentPlayerVip = (int)PrivilegeManager.Instance.CurrentVipValue;
                    int currentPlayerDiamond = (int)User.Me.CurHero.Diamond;


                    // The defaults above (0 diamonds, 0 packets, VIP 0, small type) apply only to
                    // a mode outside 1 to 3.
                    switch (currentPackMode)
                    {
                        case 1:
                            totalDiamond = (int)(UniData.Instance.RedPack_S_TotalDiamond);
                            totalNum = (int)(UniData.Instance.RedPack_S_TotalNum);
                            needVipLevel = (int)(UniData.Instance.RedPack_S_NeedVIPLevel);
							redpackType = RedPackTypeEnum.small;
                            break;

                        case 2:
                            totalDiamond = (int)(UniData.Instance.RedPack_M_TotalDiamond);
                            totalNum = (int)(UniData.Instance.RedPack_M_TotalNum);
                            needVipLevel = (int)(UniData.Instance.RedPack_M_NeedVIPLevel);
							redpackType = RedPackTypeEnum.middle;
                            break;

                        case 3:
                            totalDiamond = (int)(UniData.Instance.RedPack_L_TotalDiamond);
                            totalNum = (int)(UniData.Instance.RedPack_L_TotalNum);
                            needVipLevel = (int)(UniData.Instance.RedPack_L_NeedVIPLevel);
							redpackType = RedPackTypeEnum.large;
                            break;
                    }

                    // Diamonds are checked before VIP, so a player short on both sees only the
                    // diamond message. For example, holding 50 diamonds against a total of 100
                    // shows that message and returns without sending. Confirming it closes this
                    // popup and opens EDPurchasePopup.
                    if (currentPlayerDiamond < totalDiamond)
                    {
                        Action NotEnoughDiamond = () =>
                        {
							MMUIManager.Instance.CloseWindow("RedPackSendPopup");
                            MMUIManager.Instance.OpenWindow("EDPurchasePopup");
                        };
                        MessageHelper.ShowNormalMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_517"), NotEnoughDiamond);
                        return;
                    }

                    // A VIP shortfall leads to the same action as a diamond shortfall: close this
                    // popup and open EDPurchasePopup.
                    if(currentPlayerVip < needVipLevel)
                    {
                        Action NotEnoughVip = () =>
                        {
                            MMUIManager.Instance.CloseWindow("RedPackSendPopup");
                            MMUIManager.Instance.OpenWindow("EDPurchasePopup");
                        };
                        MessageHelper.ShowNormalMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_518"), NotEnoughVip);
                        return;
                    }

                    // The room flag is read at send time rather than taken from Init. Both send
                    // calls take the same arguments. After a send the popup stays open; only the
                    // close button or a shortfall action closes it.
                    if (ChatRoomDataManager.Instance.isInGuildRoom)
					{
                        ChatRoomDataManager.Instance.SendGuildRedPack(label, totalNum, totalDiamond, redpackType);
					}
					else
					{
						ChatRoomDataManager.Instance.SendRedPack(label, totalNum, totalDiamond, redpackType);
					}
						
                    break;
            }
        }

        /// <summary>
        /// Shows exactly one of the two titles and fills each column's diamond, packet-count and
        /// VIP labels from UniData. It ends by selecting the small packet, so every open starts on
        /// size 1 whatever was chosen last time.
        /// </summary>
        public void Init()
        {
            normalPackTitle.SetActive(false);
            guildPackTitle.SetActive(false);

            if (ChatRoomDataManager.Instance.isInGuildRoom)
            {
                guildPackTitle.SetActive(true);
            }
            else
            {
                normalPackTitle.SetActive(true);
            }

            // Each column is searched for the child names diamond_label, packNum_label and
            // vip_label every time Init runs, so every column must contain all three.
            MMUIHelper.FindDeepChild(smallPackColumn, "diamond_label").gameObject.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_519", UniData.Instance.RedPack_S_TotalDiamond.ToString());
            MMUIHelper.FindDeepChild(smallPackColumn, "packNum_label").gameObject.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_520", UniData.Instance.RedPack_S_TotalNum.ToString());
            MMUIHelper.FindDeepChild(smallPackColumn, "vip_label").gameObject.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_521", UniData.Instance.RedPack_S_NeedVIPLevel.ToString());

            MMUIHelper.FindDeepChild(middlePackColumn, "diamond_label").gameObject.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_519", UniData.Instance.RedPack_M_TotalDiamond.ToString());
            MMUIHelper.FindDeepChild(middlePackColumn, "packNum_label").gameObject.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_520", UniData.Instance.RedPack_M_TotalNum.ToString());
            MMUIHelper.FindDeepChild(middlePackColumn, "vip_label").gameObject.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_521", UniData.Instance.RedPack_M_NeedVIPLevel.ToString());

            MMUIHelper.FindDeepChild(largePackColumn, "diamond_label").gameObject.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_519", UniData.Instance.RedPack_L_TotalDiamond.ToString());
            MMUIHelper.FindDeepChild(largePackColumn, "packNum_label").gameObject.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_520", UniData.Instance.RedPack_L_TotalNum.ToString());
            MMUIHelper.FindDeepChild(largePackColumn, "vip_label").gameObject.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_521", UniData.Instance.RedPack_L_NeedVIPLevel.ToString());

            ChoosePack_s();
        }

        /// <summary>
        /// Sets the mode and shows only the chosen column's outline child. The middle and large
        /// variants follow the same pattern with modes 2 and 3.
        /// </summary>
        public void ChoosePack_s()
        {
            currentPackMode = 1;
            MMUIHelper.FindDeepChild(smallPackColumn, "outline").gameObject.SetActive(true);
            MMUIHelper.FindDeepChild(middlePackColumn, "outline").gameObject.SetActive(false);
            MMUIHelper.FindDeepChild(largePackColumn, "outline").gameObject.SetActive(false);
        }

        public void ChoosePack_m()
        {
            currentPackMode = 2;
            MMUIHelper.FindDeepChild(smallPackColumn, "outline").gameObject.SetActive(false);
            MMUIHelper.FindDeepChild(middlePackColumn, "outline").gameObject.SetActive(true);
            MMUIHelper.FindDeepChild(largePackColumn, "outline").gameObject.SetActive(false);
        }

        public void ChoosePack_l()
        {
            currentPackMode = 3;
            MMUIHelper.FindDeepChild(smallPackColumn, "outline").gameObject.SetActive(false);
            MMUIHelper.FindDeepChild(middlePackColumn, "outline").gameObject.SetActive(false);
            MMUIHelper.FindDeepChild(largePackColumn, "outline").gameObject.SetActive(true);
        }
	}
}
