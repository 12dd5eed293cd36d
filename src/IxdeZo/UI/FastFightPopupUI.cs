/*
 * Shows the quick-fight purchase popup. RefreshUI fills the price, the remaining uses and a bonus
 * line from GameStatisticsData and DailyDataManager. PurchaseFastFight grants the bonus and buff,
 * updates the counters and redraws. Opening the window and every purchase both end in RefreshUI,
 * so the labels follow the new counts.
 */
using Wellavia;
using UnityEngine;
using System.Collections;
using IxdeZo.Data;
using FensaVel.UI;
using FensaVel;

namespace IxdeZo.UI
{
    public class FastFightPopupUI : MMUIBaseWindow
    {

        /*
 
            字段参数
 
        */
        private GameObject btn_close;
        private GameObject btn_purchase;
        private UILabel label_price;
        private UILabel label4;
        private UILabel label1; 


        /*
 
            公开函数
 
        */
        public override void LoadContent()
        {
            base.LoadContent();
            btn_close = MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject;
            btn_purchase = MMUIHelper.FindDeepChild(gameObject, "btn_purchase").gameObject;
            label_price = MMUIHelper.FindDeepChild<UILabel>(btn_purchase, "label_value");


            label4 = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label4");
            label1 = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label1");
        }

        public override void OnInitialize()
        {
            base.OnInitialize();

            UIEventListener.Get(btn_close).onClick = ClosePage;
            UIEventListener.Get(btn_purchase).onClick = PurchaseFastFight;
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            RefreshUI();
        }

        /*
 
            私有函数
 
        */
        void RefreshUI()
        {
            // In state 1, a localized text replaces the diamond price; otherwise the price is
            // looked up for the current FastFightTime_Num count.
            if (Singleton<GameStatisticsData>.Instance.FastFightState == 1)
            {
                label_price.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_114");
            }
            else
            {
                label_price.text = Singleton<CommonData>.Instance.GetTimesDiamondPrice(PurchaseTimesType.FastFight, (int)Singleton<DailyDataManager>.Instance.FastFightTime_Num).ToString();
            }

            label4.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_115",Singleton<DailyDataManager>.Instance.LeftFastFightTime.ToString());
            // The bonus figure is TotalFastFightNum capped at 120: 150 shows as (+120), and 37 as
            // (+37).
            int fightNum = (int)Singleton<GameStatisticsData>.Instance.TotalFastFightNum>=120?120:(int)Singleton<GameStatisticsData>.Instance.TotalFastFightNum;
            label1.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_116", "[FF984BFF](+" + fightNum.ToString() + ")[-]");
        }
        private void ClosePage(GameObject button)
        {
            Singleton<MMUIManager>.Instance.CloseWindow("FastFightPopup");
        }

        
        private void PurchaseFastFight(GameObject button)
        {
            if (Singleton<GameStatisticsData>.Instance.FastFightState == 1)
            {
                // Setting the state to 2 and saving means this branch no longer matches unless the
                // state returns to 1; later purchases go through IsRefreshTimeAvailable.
                Singleton<GameStatisticsData>.Instance.FastFightState = 2;
                // 加成奖励
                Singleton<OfflineBonusManager>.Instance.GetFastFightBonus();
                // buff
                Singleton<RoleSkillAndTalentManager>.Instance.TriggerFastFightBuff(0.1f,5f*60);
                Singleton<GameStatisticsData>.Instance.Save();
                RefreshUI();
            }
            else if(Singleton<DailyDataManager>.Instance.IsRefreshTimeAvailable(PurchaseTimesType.FastFight))
            {
                 // 加成奖励
                Singleton<OfflineBonusManager>.Instance.GetFastFightBonus();
                // The raised count makes the next RefreshUI ask for the price of the following
                // purchase. When no refresh is available, the click does nothing.
                Singleton<DailyDataManager>.Instance.FastFightTime_Num++;
                // buff
                 Singleton<RoleSkillAndTalentManager>.Instance.TriggerFastFightBuff(0.1f,5f*60);
                RefreshUI();
            }
        }
    }
}
