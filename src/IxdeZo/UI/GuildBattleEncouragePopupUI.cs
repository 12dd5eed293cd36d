/*
 * Lets the player buy HP and attack boosts for the guild battle with diamonds, and lists past
 * purchases. Each buy button checks the manager's purchase count against a cap of 20 and the
 * player's diamonds against the current cost. If both checks pass, it asks for confirmation in a
 * message popup whose yes action calls the manager. RefreshPage redraws bonuses, counts, costs and
 * the log from the manager, both on open and whenever an "EncouragePageRefresh" message arrives
 * while the window is active. The click handlers themselves never redraw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{

    /// <summary>
    /// Row data for the purchase log, holding one EncourageLog per row.
    /// </summary>
    public class EncourageLogScrollData : LoopItemData
    {
        public EncourageLog thisLogInfo;
        public EncourageLogScrollData(EncourageLog info)
        {
            thisLogInfo = info;
        }
    }


	public class GuildBattleEncouragePopupUI : MMUIBaseWindow 
	{
		private GameObject closeBtn;

		private UILabel HPBonusLabel;
		private UILabel AtkBonusLabel;
        private UILabel HPEncCountLabel;
        private UILabel AtkEncCountLabel;
		private GameObject HPEncButton;
		private GameObject AtkEncButton;

        private UILabel HPCurCostLabel;
        private UILabel AtkCurCostLabel;

		private LoopScrollView LogScroll;
		
		public override void OnInitialize()
		{
			base.OnInitialize();
            // Listens on the "Data" message type; EventHandler acts only on
            // "EncouragePageRefresh".
            Register("Data");
			// All three buttons share OnButtonClick, which tells them apart by reference.
			// LoadContent must have found them before this runs.
			UIEventListener.Get(closeBtn).onClick = OnButtonClick;
			UIEventListener.Get(HPEncButton).onClick = OnButtonClick;
			UIEventListener.Get(AtkEncButton).onClick = OnButtonClick;
		}

		public override void OnWindowOpen(Hashtable hash ,MMUIWindowInfo windowInfoData)
		{
			base.OnWindowOpen(hash, windowInfoData);
            RefreshPage();
		}

		public override void LoadContent()
		{
			closeBtn = MMUIHelper.FindDeepChild(gameObject,"closebtn").gameObject;

			HPBonusLabel = MMUIHelper.FindDeepChild(gameObject,"HpBonusLabel").gameObject.GetComponent<UILabel>();
			AtkBonusLabel = MMUIHelper.FindDeepChild(gameObject,"AtkBonusLabel").gameObject.GetComponent<UILabel>();
            HPEncCountLabel = MMUIHelper.FindDeepChild(gameObject,"HpEncCount").gameObject.GetComponent<UILabel>();
            AtkEncCountLabel = MMUIHelper.FindDeepChild(gameObject,"AtkEncCount").gameObject.GetComponent<UILabel>();

			HPEncButton = MMUIHelper.FindDeepChild(gameObject,"HPEnc_btn").gameObject;
			AtkEncButton = MMUIHelper.FindDeepChild(gameObject,"AtkEnc_btn").gameObject;

            HPCurCostLabel = MMUIHelper.FindDeepChild(HPEncButton, "diamondNumH").gameObject.GetComponent<UILabel>();
            AtkCurCostLabel = MMUIHelper.FindDeepChild(AtkEncButton, "diamondNumA").gameObject.GetComponent<UILabel>();

			LogScroll = MMUIHelper.FindDeepChild(gameObject,"logScroll").gameObject.GetComponent<LoopScrollView>();
		}

        public void Register(string type)
        {
            MessageManager.Instance.AddListener(EventHandler, type);
        }

		public void Obsolete()
		{
		}

		public void EventHandler(string key , Hashtable hash)
		{
            // Messages are ignored while the window is inactive; the page is redrawn on the next
            // open instead.
            if (gameObject.activeSelf)
            {
                if (key == "EncouragePageRefresh")
                {
                    RefreshPage();
                }
            } 
		}

        public void OnButtonClick(GameObject btn)
        {

            if (btn == closeBtn)
            {
                MMUIManager.Instance.CloseWindow("GuildBattleEncouragePopup");
            }

			if (btn == HPEncButton)
			{
				// 20 is the cap for HP boost purchases. Once it is reached, a click only shows a
				// short message and stops.
				if (GuildBattleManager.Instance.CurrentHPEncourageCount == 20)
				{
					MessageHelper.ShowShortMessage(
					LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_35"));
					return;
				}
				
				// The player needs diamonds at least equal to the current cost. For example, 50
				// diamonds against a cost of 60 stops here, while a cost of 50 passes.
				if (User.Me.CurHero.Diamond < GuildBattleManager.Instance.GetCurrentHPEncourageCost())
				{
					MessageHelper.ShowShortMessage(
						LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_36"));
					return;
				}
				
				// The manager call runs only if the confirmation popup invokes action_yes.
				Action OKFunc = () =>
				{
					GuildBattleManager.Instance.DoHPEncourage();
				};
				
				string content  = 	LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_37");
				
				MMUIManager.Instance.OpenWindow("NormalMessagePopup", MMUIHelper.Hash(
					new object[]{
						"content", content,
						"action_yes", OKFunc
					}));
				
			}

			if (btn == AtkEncButton)
			{
				// Attack boosts use CurrentDMGEncourageCount, with the same cap of 20 and the same
				// checks as HP.
				if (GuildBattleManager.Instance.CurrentDMGEncourageCount == 20)
				{
					MessageHelper.ShowShortMessage(
						LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_35"));
					return;
				}
				
				if (User.Me.CurHero.Diamond < GuildBattleManager.Instance.GetCurrentAtkEncourageCost())
				{
					MessageHelper.ShowShortMessage(
						LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_36"));
					return;
				}
				
				Action OKFunc = () =>
				{
					GuildBattleManager.Instance.DoAtkEncourage();
				};
				
				string content  = 	LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_37");
				
				MMUIManager.Instance.OpenWindow("NormalMessagePopup", MMUIHelper.Hash(
					new object[]{
						"content", content,
						"action_yes", OKFunc
					}));
				
			}
        }


        public void RefreshPage()
        {
            HPBonusLabel.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_38", GuildBattleManager.Instance.GetCurrentHPBonus());
            AtkBonusLabel.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_39", GuildBattleManager.Instance.GetCurrentAtkBonus());
            HPEncCountLabel.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_40", GuildBattleManager.Instance.CurrentHPEncourageCount);
            AtkEncCountLabel.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_40", GuildBattleManager.Instance.CurrentDMGEncourageCount);

            // The cost label shows the current cost, replaced by a localized text once 20
            // purchases are reached.
            HPCurCostLabel.text = GuildBattleManager.Instance.GetCurrentHPEncourageCost().ToString();
            if (GuildBattleManager.Instance.CurrentHPEncourageCount == 20)
            {
                HPCurCostLabel.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_41");
            }

            AtkCurCostLabel.text = GuildBattleManager.Instance.GetCurrentAtkEncourageCost().ToString();
            if (GuildBattleManager.Instance.CurrentDMGEncourageCount == 20)
            {
                AtkCurCostLabel.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_41");
            }

            RefreshScroll();
        }

        public void RefreshScroll()
        {
            List<LoopItemData> logDataList = new List<LoopItemData>();

            List<EncourageLog> allLogList = GuildBattleManager.Instance.EncourageLogList;

            for (int i = 0; i < allLogList.Count; i++)
            {
                EncourageLogScrollData itemData = new EncourageLogScrollData(allLogList[i]);
                logDataList.Add(itemData);
            }

            // Reversed so that the last entry of EncourageLogList becomes the first row.
            logDataList.Reverse();
            LogScroll.CommonInitOrReset(logDataList, OnInitMemberData);
        }

        /// <summary>
        /// The scroll calls this for each visible row. It expects the item to be an
        /// EncourageLogScrollData and the row widget to carry a BattleEncLogItemUI.
        /// </summary>
        private void OnInitMemberData(LoopItemObject member, LoopItemData itemData)
        {
            EncourageLogScrollData thisItemData = itemData as EncourageLogScrollData;
            BattleEncLogItemUI personItem = member.widget.GetComponent<BattleEncLogItemUI>();
            personItem.SetItem(thisItemData.thisLogInfo);
        }



	}
}
