/*
 * Displays one talent card in the talent list. It finds its child widgets, fills them from a
 * GeniusInfo, and sends clicks on the icon or detail button either to unlocking the talent or to a
 * popup. Awake resolves the widgets before anything else runs, so SetGeniusInfo must come after
 * Awake. The card listens to the NewLogicManager event from Awake until OnDestroy and redraws its
 * new-marker when talent data change. Progress figures compare the current hero's fragment count
 * for this talent's Id with the talent's next-level requirement.
 */
using IxdeZo.Data;
using UnityEngine;
using FensaVel.UI;

namespace IxdeZo.UI
{
    /// <summary>
    /// Genius list每个天赋的UI.
    /// </summary>
    public class GeniusBookSingleUI : MonoBehaviour
    {
        private UISprite genius_Icon;
        private GameObject mask_Genius;

        private UILabel geniusName;

        private GameObject owned;
        private GameObject label_owned;

        private GameObject exp;
        private UISprite curExp;
        private UILabel detail;

        private GameObject btn_detail;
        private UILabel label_detail;

        private GameObject haveNew;
        private UISprite genius_background;

        private GeniusInfo thisGeniusInfo;

        /// <summary>
        /// The click wiring must follow LoadContent, because btn_detail and genius_Icon are null
        /// until it runs. Both the icon and the button share one handler.
        /// </summary>
        private void Awake()
        {
            LoadContent();
            UIEventListener.Get(btn_detail).onClick = GeniusCheck;
            UIEventListener.Get(genius_Icon.gameObject).onClick = GeniusCheck;

            Singleton<NewLogicManager>.Instance.NewLogicEvent += HandleNewLogicChange;
        }

        private void OnDestroy()
        {
            // Removes the handler the singleton holds, so a destroyed card is never called back.
            Singleton<NewLogicManager>.Instance.NewLogicEvent -= HandleNewLogicChange;
        }

        public void HandleNewLogicChange(string key)
        {
            // Any other key is ignored.
            if (key == "NewGeniusLogicDataChange")
            {
                RefreshNewLogic();
            }
        }

        /// <summary>
        /// Expects SetGeniusInfo to have run. The marker is hidden first, so it shows only while
        /// IsLevelUpAvailable is true and clears when that turns false.
        /// </summary>
        private void RefreshNewLogic()
        {
            haveNew.SetActive(false);

            //是否可升级
            if (thisGeniusInfo.IsLevelUpAvailable)
            {
                haveNew.SetActive(true);
            }
        }

        /// <summary>
        /// label_owned and exp are searched under owned, curExp and detail under exp, and
        /// label_detail under btn_detail. These lookups therefore rely on that nesting in the
        /// prefab.
        /// </summary>
        public void LoadContent()
        {
            genius_Icon = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "genius");
            mask_Genius = MMUIHelper.FindDeepChild(this.gameObject, "mask_genius").gameObject;
            geniusName = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_gTitle");
            owned = MMUIHelper.FindDeepChild(this.gameObject, "owned").gameObject;
            label_owned = MMUIHelper.FindDeepChild(owned, "label_owned").gameObject;
            exp = MMUIHelper.FindDeepChild(owned, "exp").gameObject;
            curExp = MMUIHelper.FindDeepChild<UISprite>(exp, "curExp");
            detail = MMUIHelper.FindDeepChild<UILabel>(exp, "detail");
            btn_detail = MMUIHelper.FindDeepChild(this.gameObject, "btn_detail").gameObject;
            label_detail = MMUIHelper.FindDeepChild<UILabel>(btn_detail, "label_detail");
            haveNew = MMUIHelper.FindDeepChild(this.gameObject, "haveNew").gameObject;
            genius_background = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "genius_background");
        }


        public void SetGeniusInfo(GeniusInfo genius)
        {
            thisGeniusInfo = genius;
            // The widgets are redrawn first, then the marker, both from the new info.
            RefreshUI();
            RefreshNewLogic();
        }

        public void RefreshUI()
        {
            genius_Icon.spriteName = GeniusUIUtil.GetGeniusIconSprite(thisGeniusInfo);
            // Also sets the button's normal sprite, so NGUI's UIButton returns to this icon after
            // hover or press and not to an earlier sprite.
            genius_Icon.GetComponent<UIButton>().normalSprite = GeniusUIUtil.GetGeniusIconSprite(thisGeniusInfo);
            genius_background.spriteName = GeniusUIUtil.GetGeniusFrameSprite(thisGeniusInfo);

            // An unlocked talent shows its name, level and a localized suffix, with the progress
            // bar hidden. A locked talent shows the mask and a progress bar filled by
            // RefreshExpUI.
            if (thisGeniusInfo.IsUnlocked)
            {
                mask_Genius.gameObject.SetActive(false);
                geniusName.text = MMUIHelper.BuildString(thisGeniusInfo.LocalName, "  ", thisGeniusInfo.CurrentLevel, LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_55"));
                label_owned.gameObject.SetActive(true);
                exp.SetActive(false);
                label_detail.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_60");
            }
            else
            {
                mask_Genius.gameObject.SetActive(true);
                geniusName.text = thisGeniusInfo.LocalName;
                label_owned.gameObject.SetActive(false);
                exp.SetActive(true);
                RefreshExpUI();
            }
        }

        /// <summary>
        /// Called only for locked talents.
        /// </summary>
        private void RefreshExpUI()
        {
            // When a level-up is available the bar is drawn full with its own sprite, whatever the
            // count. The text still shows count/required.
            if (thisGeniusInfo.IsLevelUpAvailable)
            {
                curExp.spriteName = "tianfutujian_tiao_3";
                curExp.fillAmount = 1f;
                detail.text = MMUIHelper.BuildString((int)User.Me.CurHero.GeniusFragList[thisGeniusInfo.Id], "/", thisGeniusInfo.unlockNextLevelHonour);
                label_detail.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_61");
            }
            else
            {
                curExp.spriteName = "tianfutujian_tiao_2";
                // The fill is fragments divided by the requirement; for example, 30 of 120 gives
                // 0.25.
                curExp.fillAmount = ((float)(int)User.Me.CurHero.GeniusFragList[thisGeniusInfo.Id] / (float)(int)thisGeniusInfo.unlockNextLevelHonour);
                detail.text = MMUIHelper.BuildString((int)User.Me.CurHero.GeniusFragList[thisGeniusInfo.Id], "/", thisGeniusInfo.unlockNextLevelHonour);
                label_detail.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_60");
            }
        }

        void GeniusCheck(GameObject btn)
        {
            //满足升级
            if (!thisGeniusInfo.IsUnlocked && thisGeniusInfo.IsLevelUpAvailable)
            {
                // GainNewGenius receives a copy, not the listed instance.
                var forLock = thisGeniusInfo.GetCopy();
                //发送解锁
                User.Me.CurHero.GainNewGenius(forLock);
            }
            else
            {
                //打开详情界面
                Singleton<MMUIManager>.Instance.OpenWindow("GeniusGeneratePopup", MMUIHelper.Hash("GeniusInfo", thisGeniusInfo));
            }
        }
    }
}
