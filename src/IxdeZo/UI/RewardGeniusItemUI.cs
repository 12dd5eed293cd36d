/*
 * Shows a genius reward either whole or as fragments. Awake caches the widgets. SetThisRewardInfo
 * shows the reward as given, while SetThisRewardInfoForShow first turns a whole genius into a
 * GeniusFrag reward. RefreshUI then picks the labels and the fragment hint from the reward type.
 */
using IxdeZo.Data;
using UnityEngine;
using FensaVel.UI;

namespace IxdeZo.UI
{
    public class RewardGeniusItemUI : MonoBehaviour, IRewardSet
    {
        // Use this for initialization
        void Awake()
        {
            LoadContent();
        }

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        CommonRewardData thisGeniusInfo;
        public void SetThisRewardInfo(CommonRewardData reward)
        {
            thisGeniusInfo = reward;
            RefreshUI();
        }

        /// <summary>
        /// A Genius reward is replaced by a GeniusFrag reward for the same genius, whose value is
        /// ChangeFragNum cast to int. For example, a ChangeFragNum of 30 is shown as 30 fragments.
        /// Other types are shown unchanged.
        /// </summary>
        public void SetThisRewardInfoForShow(CommonRewardData reward)
        {
            thisGeniusInfo = reward;
            if (reward.RewardType == CommonRewardType.Genius)
            {
                thisGeniusInfo = new CommonRewardData(CommonRewardType.GeniusFrag, reward.Genius, (int)reward.Genius.ChangeFragNum);
            }

            RefreshUI();
        }

        UISprite GeniusIcon;
        UISprite frame;
        UILabel label_name;
        UILabel label_num;
        GameObject fragTips;

        public void LoadContent()
        {
            GeniusIcon = GetComponent<UISprite>();
            label_name = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_name");
            label_num = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_num");
            fragTips = MMUIHelper.FindDeepChild(gameObject, "fragTips").gameObject;
            frame = MMUIHelper.FindDeepChild<UISprite>(gameObject, "frame");
        }

        public void RefreshUI()
        {
            // Only the Genius type counts as whole: it hides fragTips and shows the plain name.
            // Every other type, not only GeniusFrag, gets the localized suffix after the name and
            // shows fragTips.
            if (thisGeniusInfo.RewardType == CommonRewardType.Genius)
            {
                GeniusIcon.spriteName = GeniusUIUtil.GetGeniusIconSprite(thisGeniusInfo.Genius);
                if (label_name != null)
                    label_name.text = thisGeniusInfo.Genius.LocalName;
                if (label_num != null)
                    label_num.text = MMUIHelper.BuildString("x", thisGeniusInfo.Value);
                fragTips.gameObject.SetActive(false);
            }
            else
            {
                GeniusIcon.spriteName = GeniusUIUtil.GetGeniusIconSprite(thisGeniusInfo.Genius);
                if (label_name != null)
                    label_name.text = thisGeniusInfo.Genius.LocalName + LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_120");
                if (label_num != null)
                    label_num.text = MMUIHelper.BuildString("x", thisGeniusInfo.Value);
                fragTips.gameObject.SetActive(true);
            }
            // The frame comes from the genius itself, so a whole genius and its fragments share
            // one frame.
            frame.spriteName = GeniusUIUtil.GetGeniusFrameSprite(thisGeniusInfo.Genius);
        }
    }
}
