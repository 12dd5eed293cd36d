/*
 * Shows a summary of rewards earned offline, taken from an OfflineBonusInfo passed under
 * "BonusData": hours and minutes away, the current stage name, experience, gold and the number of
 * equipment pieces. The close and OK buttons both lead to ClosePage. After closing, ClosePage
 * checks whether the hero's bag is full and, if so, opens a message popup whose yes action opens
 * MeltWindow with "From" set to "Bag".
 */
using System;
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class OfflineBonusPopupUI : MMUIBaseWindow
    {

        #region UI组件
        private GameObject btn_close;
        private GameObject btn_confirm;

        private UILabel label_popupTitle;

        private UILabel label_time;
        private UILabel label_stage;
        private UILabel label_exp;
        private UILabel label_gold;
        private UILabel label_equip;
        #endregion

        /// <summary>
        /// Kept only between OnWindowOpen and RefreshUI. It is replaced each time "BonusData" is
        /// supplied.
        /// </summary>
        private OfflineBonusInfo thisBonusInfo;

        #region 父类
        public override void LoadContent()
        {
            base.LoadContent();

            label_popupTitle = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "popupTitle");
            btn_close = MMUIHelper.FindDeepChild(this.gameObject, "btn_close").gameObject;
            btn_confirm = MMUIHelper.FindDeepChild(this.gameObject, "btn_ok").gameObject;

            // The five value labels are searched under contentBg only, not the whole window.
            var contentBg = MMUIHelper.FindDeepChild(this.gameObject, "contentBg").gameObject;
            label_time = MMUIHelper.FindDeepChild<UILabel>(contentBg, "label_time");
            label_stage = MMUIHelper.FindDeepChild<UILabel>(contentBg, "label_stage");
            label_exp = MMUIHelper.FindDeepChild<UILabel>(contentBg, "label_exp");
            label_gold = MMUIHelper.FindDeepChild<UILabel>(contentBg, "label_gold");
            label_equip = MMUIHelper.FindDeepChild<UILabel>(contentBg, "label_equip");
        
        }

        public override void OnInitialize()
        {
            base.OnInitialize();

            UIEventListener.Get(btn_close).onClick = ClosePage;
            UIEventListener.Get(btn_confirm).onClick = ClosePage;
        }

        public override void OnWindowOpen(System.Collections.Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);

            // Without "BonusData" the labels keep whatever they showed last time.
            if (hash.ContainsKey("BonusData"))
            {
                thisBonusInfo = hash["BonusData"] as OfflineBonusInfo;
                RefreshUI();
            }

        }
        #endregion

        #region 内部方法
        void RefreshUI()
        {
            // Built in order from hour, a localized string, min and another localized string.
            label_time.text = MMUIHelper.BuildString(thisBonusInfo.hour, LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_110"), this.thisBonusInfo.min, LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_92"));
            label_stage.text = StageManager.Instance.CurrentStage.LocalName;
            label_exp.text = thisBonusInfo.Exp.ToString();
            label_gold.text = thisBonusInfo.Gold.ToString();
            // A localized string, then "x", then the count, so 3 items give the string followed by
            // "x" and 3.
            label_equip.text = MMUIHelper.BuildString(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_93"), "x", thisBonusInfo.EquipList.Count);

        }

        void ClosePage(GameObject button)
        {
            // The window closes first, and the full-bag prompt opens afterwards.
            MMUIManager.Instance.CloseWindow("OfflineBonusPopup");
            if (User.Me.CurHero.IsBagFull)
            {
                // Deferred: MeltWindow opens only when the message popup invokes its "action_yes"
                // entry.
                Action action = delegate()
                                    {
                                        MMUIManager.Instance.OpenWindow("MeltWindow", MMUIHelper.Hash("From", "Bag"));
                                    };

                MMUIManager.Instance.OpenWindow("NormalMessagePopup", MMUIHelper.Hash("action_yes", action, "content", LocalizationHelper.FormatString("LOCAL_TEXT_CS_494")));
            }
        }
        #endregion
    }


}
