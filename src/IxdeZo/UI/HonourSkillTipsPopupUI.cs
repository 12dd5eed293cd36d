/*
 * Shows a tips popup with the hero's current honour value and four "go" buttons, each of which
 * sends the player elsewhere and then closes this popup. The go buttons are assigned in the
 * inspector. The close button, the honour label and the tips panel are found by name in
 * LoadContent, which fills the fields that OnInitialize binds clicks to. The honour text is
 * rebuilt every time the window opens.
 */
using System.Collections;
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
    public class HonourSkillTipsPopupUI: MMUIBaseWindow
    {
        private UILabel label_honour;
        private GameObject btn_close;

        private Transform tipsPanel;

        /// <summary>
        /// The four go buttons are serialized fields assigned in the inspector, not looked up by
        /// name, so they must be linked on the prefab.
        /// </summary>
        [SerializeField]
        private GameObject tips1_GoButton;
        [SerializeField]
        private GameObject tips2_GoButton;
        [SerializeField]
        private GameObject tips3_GoButton;
        [SerializeField]
        private GameObject tips4_GoButton;

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(btn_close).onClick = ClosePage;
            //前往按钮绑定事件
            UIEventListener.Get(tips1_GoButton).onClick = delegate(GameObject go)
            {
                JumpHelper.JumpTo("EDTaskPopup");
                Singleton<MMUIManager>.Instance.CloseWindow("HonourTipsPopup");
            };
            UIEventListener.Get(tips2_GoButton).onClick = delegate(GameObject go)
            {
                JumpHelper.JumpTo("PvpWindow");
                Singleton<MMUIManager>.Instance.CloseWindow("HonourTipsPopup");
            };
            UIEventListener.Get(tips3_GoButton).onClick = delegate(GameObject go)
            {
                Singleton<MMUIManager>.Instance.OpenWindow("MonthCardPopup");
                Singleton<MMUIManager>.Instance.CloseWindow("HonourTipsPopup");
            };
            UIEventListener.Get(tips4_GoButton).onClick = delegate(GameObject go)
            {
                
                Singleton<MMUIManager>.Instance.OpenWindow("MonthCardPopup");
                Singleton<MMUIManager>.Instance.CloseWindow("HonourTipsPopup");
            };
        }

        /// <summary>
        /// Runs the child lookups that fill btn_close and label_honour, which OnInitialize and
        /// RefreshUI then use.
        /// </summary>
        public override void LoadContent()
        {
            label_honour = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_honour");
            btn_close = MMUIHelper.FindDeepChild(this.gameObject, "btn_close").gameObject;
            tipsPanel = MMUIHelper.FindDeepChild(this.gameObject, "tipsPanel");
        }

        /// <summary>
        /// Refreshes the honour label on every opening, so a value that changed while the popup was
        /// closed is shown up to date.
        /// </summary>
        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            RefreshUI();
        }

        public void ClosePage(GameObject btn)
        {
            Singleton<MMUIManager>.Instance.CloseWindow("HonourTipsPopup");
        }

        /// <summary>
        /// Formats the hero's CurrentHonour into localized text "LOCAL_TEXT_CS_105". The label is
        /// only updated when the window opens, not while it stays open.
        /// </summary>
        public void RefreshUI()
        {
            //显示荣誉值
            label_honour.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_105", User.Me.CurHero.CurrentHonour.ToString());
        }
    }
}
