/*
 * Draws a talent's progress bar from the current hero's fragment count for the talent against its
 * next-level requirement. The bar is full at max level or whenever a level-up is available. Awake
 * finds the widgets, so SetGeniusInfo must be called after it.
 */
using UnityEngine;
using FensaVel.UI;

namespace IxdeZo.UI
{
    public class GeniusExpUI : MonoBehaviour
    {
        private UISprite curExp;
        private UILabel detail;

        private IxdeZo.Data.GeniusInfo thisGeniusInfo;

        private void Awake()
        {
            LoadContent();
        }

        private void LoadContent()
        {
            curExp = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "curExp");
            detail = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "detail");
        }


        public void SetGeniusInfo(IxdeZo.Data.GeniusInfo gInfo)
        {
            thisGeniusInfo = gInfo;
            RefreshUI();
        }

        private void RefreshUI()
        {
            // Max level is checked first; a localized text replaces the count, and
            // unlockNextLevelHonour is not read.
            if (thisGeniusInfo.ReachMaxLevel)
            {
                curExp.spriteName = "tianfu_3_2";
                curExp.fillAmount = 1f;
                detail.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_54");
            }
            else
            {
                // When a level-up is available the bar is full with the same sprite as max level,
                // but it shows count/required.
                if (thisGeniusInfo.IsLevelUpAvailable)
                {
                    curExp.spriteName = "tianfu_3_2";
                    curExp.fillAmount = 1f;
                    detail.text = MMUIHelper.BuildString((int)User.Me.CurHero.GeniusFragList[thisGeniusInfo.Id], "/", thisGeniusInfo.unlockNextLevelHonour);
                }
                else
                {
                    curExp.spriteName = "tianfu_3_3";
                    // The fill is fragments divided by the requirement; for example, 45 of 60
                    // gives 0.75.
                    curExp.fillAmount = ((float)(int)User.Me.CurHero.GeniusFragList[thisGeniusInfo.Id] / (float)(int)thisGeniusInfo.unlockNextLevelHonour);
                    detail.text = MMUIHelper.BuildString((int)User.Me.CurHero.GeniusFragList[thisGeniusInfo.Id], "/", thisGeniusInfo.unlockNextLevelHonour);
                }
            }
        }
    }
}
