/*
 * Shows a talent's detail popup: title with level, icon, frame, effect text, a progress bar drawn
 * by the child GeniusExpUI, and one tip row per fragment source. Rows are stacked downward, and
 * both backgrounds grow with the number of sources. The window must be opened with both GeniusInfo
 * and SlotId. The change button closes it and opens the slot chooser for the same slot.
 */
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class GeniusDetailPopupUI : MMUIBaseWindow
    {
        private UILabel label_title;

        private UISprite geniusIcon;
        private UISprite genius_background;
        private UISprite contentBg;
        private UISprite bg;

        private UILabel des;

        private GameObject btn_close;
        private GameObject btn_change;

        private GameObject exp;

        private Transform tipsPanel;
        private UILabel tips2_label;

        /// <summary>
        /// Row prefab set in the inspector; it is cloned once per fragment source.
        /// </summary>
        public GameObject geniusTips;

        private GeniusInfo thisGeniusInfo;

        /// <summary>
        /// Passed on to ChooseGeniusPopup when the player changes the talent.
        /// </summary>
        private int slotId;

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(btn_close).onClick = ClosePage;
            UIEventListener.Get(btn_change).onClick = ChangeGenius;
        }

        public override void LoadContent()
        {
            base.LoadContent();

            label_title = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_title");
            btn_close = MMUIHelper.FindDeepChild(this.gameObject, "btn_close").gameObject;

            var content_top = MMUIHelper.FindDeepChild(this.gameObject, "content_top").gameObject;
            geniusIcon = MMUIHelper.FindDeepChild<UISprite>(content_top, "genius");
            genius_background = MMUIHelper.FindDeepChild<UISprite>(content_top, "genius_background");
            btn_change = MMUIHelper.FindDeepChild(content_top, "btn_change").gameObject;
            exp = MMUIHelper.FindDeepChild(content_top, "exp").gameObject;
            des = MMUIHelper.FindDeepChild<UILabel>(content_top, "des");

            tipsPanel = MMUIHelper.FindDeepChild(this.gameObject, "tipsPanel");

            contentBg = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "contentBg");
            bg = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "bg");
        }

        public override void OnWindowOpen(System.Collections.Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // Both keys are required; if either is missing nothing is redrawn and the previous
            // contents stay.
            if (hash.ContainsKey("GeniusInfo") && hash.ContainsKey("SlotId"))
            {
                thisGeniusInfo = hash["GeniusInfo"] as IxdeZo.Data.GeniusInfo;
                slotId = (int)hash["SlotId"];
                RefreshUI();
            }
        }

        void RefreshUI()
        {
            // Clears rows from a previous opening so they don't pile up.
            MMUIHelper.DestroyAllChildren(tipsPanel);

            label_title.text = MMUIHelper.BuildString(thisGeniusInfo.LocalName, "  ", thisGeniusInfo.CurrentLevel, LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_55"));

            geniusIcon.spriteName = GeniusUIUtil.GetGeniusIconSprite(thisGeniusInfo);
            genius_background.spriteName = GeniusUIUtil.GetGeniusFrameSprite(thisGeniusInfo);
            des.text = thisGeniusInfo.LocalEffectDes;

            exp.GetComponent<GeniusExpUI>().SetGeniusInfo(thisGeniusInfo);

            // Rows are 84 units apart starting at y = 44: row 0 at 44, row 1 at -40, row 2 at
            // -124.
            for (int i = 0; i < thisGeniusInfo.SourceList.Count; i++)
            {
                var tipsItem = GameObject.Instantiate(geniusTips) as GameObject;
                RewardHelper.AddPrefab(tipsPanel, tipsItem,
                    Vector3.one,
                    new Vector3(0, 44f - 84f * i, 0));

                tipsItem.GetComponent<GeniusTipsItemUI>().SetThisGeniusSource(thisGeniusInfo, thisGeniusInfo.SourceList[i]);
            }

            //中心高度 = sourceList.count * 75 + 60, bg height = 325 + sourceList.count *75
            bg.height = 325 + thisGeniusInfo.SourceList.Count * 75;
            contentBg.height = thisGeniusInfo.SourceList.Count * 75 + 60;
        }

        void ClosePage(GameObject button)
        {
            //关闭自身
            Singleton<MMUIManager>.Instance.CloseWindow("GeniusDetailPopup");
        }

        void ChangeGenius(GameObject button)
        {
            // The detail popup closes before the chooser opens, carrying the same slotId.
            Singleton<MMUIManager>.Instance.CloseWindow("GeniusDetailPopup");
            Singleton<MMUIManager>.Instance.OpenWindow("ChooseGeniusPopup", MMUIHelper.Hash("SlotId", slotId));
        }
    }
}
