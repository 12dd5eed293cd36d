/*
 * Displays one currency-style reward. The sprite on this object becomes the currency icon,
 * label_name shows its localized name and label_num shows the amount. SetThisRewardInfo stores the
 * reward and redraws at once, so LoadContent, run from Awake, must come before it. The name and
 * amount labels are optional children and are skipped when absent, but the icon sprite on the
 * object itself is required.
 */
using IxdeZo.Data;
using UnityEngine;
using FensaVel.UI;

namespace IxdeZo.UI
{
    public class CommonRewardItemUI : MonoBehaviour, IRewardSet
    {
        UISprite Icon;
        UILabel label_name;
        UILabel label_num;

        void Awake()
        {
            LoadContent();
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// Kept so RefreshUI can redraw from the last reward set. RefreshUI reads it without a null
        /// check, so SetThisRewardInfo must be called first.
        /// </summary>
        CommonRewardData thisCommonReward;
        public void SetThisRewardInfo(CommonRewardData reward)
        {
            thisCommonReward = reward;
            RefreshUI();
        }

        public void LoadContent()
        {
            Icon = GetComponent<UISprite>();
            label_name = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_name");
            label_num = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_num");
        }

        public void RefreshUI()
        {
            // The amount is written for every reward type, including types the switch below does
            // not handle.
            if (label_num != null)
            {
                label_num.text = MMUIHelper.BuildString("x", thisCommonReward.Value);
            }
            // Each handled type sets a fixed sprite name and a localized name key. Any other type
            // leaves the icon and name from an earlier reward, so a reused item can show the
            // previous currency next to the new amount.
            switch (thisCommonReward.RewardType)
            {
                case CommonRewardType.Diamond:
                    Icon.spriteName = "dj_zs";
                    if (label_name != null)
                        label_name.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_48");
                    break;
                case CommonRewardType.SoulCoin:
                    Icon.spriteName = "ding_5_22";
                    if (label_name != null)
                        label_name.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_HYPNUS_3");
                    break;
				case CommonRewardType.Gold:
                    Icon.spriteName = "dj_jb";
                    if (label_name != null)
                        label_name.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_47");
                    break;
                case CommonRewardType.Honour:
                    Icon.spriteName = "dj_ry";
                    if (label_name != null)
                        label_name.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_49");
                    break;
                case CommonRewardType.Melten:
                    Icon.spriteName = "dj_rlz";
                    if (label_name != null)
                        label_name.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_11");
                    break;
                case CommonRewardType.GuildGold:
                    Icon.spriteName = "dj_ghb";
                    if (label_name != null)
                        label_name.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_23");
                    break;
                case CommonRewardType.VipValue:
                    Icon.spriteName = "dj_vip";
                    if (label_name != null)
                        label_name.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_9");
                    break;
                case CommonRewardType.CourageEssence:
                    Icon.spriteName = "5.10_dj_1";
                    if (label_name != null)
                        label_name.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_10");
                    break;
            }
        }
    }
}
