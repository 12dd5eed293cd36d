/*
 * Drives one row of a rank prize table. Awake finds the child widgets once, and Init fills them
 * from a RankPrizeInfo and keeps that prize. A click on either prize frame turns the kept prize
 * into reward data for a tip popup. Init must run before any click, because the click handlers
 * read the stored prize. Prize types map to sprites in one switch and to reward data in another,
 * so a new prize type needs a case in both.
 */
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI {
    public class RankPrizeLine : MonoBehaviour {
        private GameObject insLabel;
        private GameObject prize1Icon;
        private GameObject prize1K;
        private GameObject prize1Label;
        private GameObject prize2Icon;
        private GameObject prize2K;
        private GameObject prize2Label;
        private GameObject bg;
        /// <summary>
        /// Set by Init and read by both click handlers; null until Init has run.
        /// </summary>
        private RankPrizeInfo prize;

        private void Awake() {
            LoadContent();
        }

        /// <summary>
        /// Each child is found by name anywhere below this object. The frames, not the icons,
        /// receive the click listeners.
        /// </summary>
        private void LoadContent() {
            insLabel = MMUIHelper.FindDeepChild(gameObject, "insLabel").gameObject;
            prize1Icon = MMUIHelper.FindDeepChild(gameObject, "prize1Icon").gameObject;
            prize1K = MMUIHelper.FindDeepChild(gameObject, "prize1K").gameObject;
            prize1Label = MMUIHelper.FindDeepChild(gameObject, "prize1Label").gameObject;
            prize2Icon = MMUIHelper.FindDeepChild(gameObject, "prize2Icon").gameObject;
            prize2K = MMUIHelper.FindDeepChild(gameObject, "prize2K").gameObject;
            prize2Label = MMUIHelper.FindDeepChild(gameObject, "prize2Label").gameObject;
            bg = MMUIHelper.FindDeepChild(gameObject, "bg").gameObject;
            UIEventListener.Get(prize1K).onClick = new UIEventListener.VoidDelegate(ShowPrize1);
            UIEventListener.Get(prize2K).onClick = new UIEventListener.VoidDelegate(ShowPrize2);
        }

        private void ShowPrize1(GameObject button) {
            RewardHelper.ShowCommonRewardTips(CreateReward(prize.PrizeType1, prize.PrizeValue1));
        }

        private void ShowPrize2(GameObject button) {
            RewardHelper.ShowCommonRewardTips(CreateReward(prize.PrizeType2, prize.PrizeValue2));
        }

        /// <summary>
        /// Builds the reward shown for a prize type and amount. The two item-backed types look up
        /// fixed entries in the item manager's item dictionary. Any type without a case yields 100
        /// gold, whatever the value.
        /// </summary>
        private static CommonRewardData CreateReward(RankPrizeType type, int value) {
            switch (type) {
            case RankPrizeType.diamond:
                return new CommonRewardData(CommonRewardType.Diamond, value);
            case RankPrizeType.fashionGold:
                return new CommonRewardData(CommonRewardType.Item, Singleton<ItemManager>.Instance.AllItemDic[1], value);
            case RankPrizeType.gold:
                return new CommonRewardData(CommonRewardType.Gold, value);
            case RankPrizeType.honor:
                return new CommonRewardData(CommonRewardType.Honour, value);
            case RankPrizeType.levelTicket:
                return new CommonRewardData(CommonRewardType.Item, Singleton<ItemManager>.Instance.AllItemDic[20], value);
            default:
                return new CommonRewardData(CommonRewardType.Gold, 100);
            }
        }

        /// <summary>
        /// i is the row index. Rows 0, 1 and 2 use one localized format, each with its own colour
        /// tag around the grade, and every later row uses a second format. The background shows on
        /// even rows only, so i = 3 hides it and the rows alternate.
        /// </summary>
        public void Init(RankPrizeInfo inInfo, int i) {
            prize = inInfo;
            switch (i) {
            case 0:
                // The bracketed hex prefix and the closing [-] are NGUI colour markup, so only the
                // grade text is coloured.
                insLabel.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_5", "[F2CE70FF]" + inInfo.Grade + "[-]");
                break;
            case 1:
                insLabel.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_5", "[BC56EFFF]" + inInfo.Grade + "[-]");
                break;
            case 2:
                insLabel.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_5", "[25ADF1FF]" + inInfo.Grade + "[-]");
                break;
            default:
                insLabel.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_38", "[64FD53FF]" + inInfo.Grade + "[-]");
                break;
            }
            bg.SetActive(false);
            if (i % 2 == 0) {
                bg.SetActive(true);
            }
            SetPrizeSprites(inInfo.PrizeType1, prize1Icon, prize1K);
            // Amounts show as x followed by the number, e.g. PrizeValue1 = 50 gives x50.
            prize1Label.GetComponent<UILabel>().text = "x" + inInfo.PrizeValue1.ToString();
            SetPrizeSprites(inInfo.PrizeType2, prize2Icon, prize2K);
            prize2Label.GetComponent<UILabel>().text = "x" + inInfo.PrizeValue2.ToString();
        }

        /// <summary>
        /// Types without a case leave both sprites unchanged, so the prefab's own sprites remain.
        /// </summary>
        private static void SetPrizeSprites(RankPrizeType type, GameObject icon, GameObject frame) {
            switch (type) {
            case RankPrizeType.gold:
                icon.GetComponent<UISprite>().spriteName = "ding_5_1";
                frame.GetComponent<UISprite>().spriteName = "kuang_5";
                break;
            case RankPrizeType.diamond:
                icon.GetComponent<UISprite>().spriteName = "ding_5_2";
                frame.GetComponent<UISprite>().spriteName = "kuang_1";
                break;
            case RankPrizeType.fashionGold:
                icon.GetComponent<UISprite>().spriteName = "ding_5_4";
                frame.GetComponent<UISprite>().spriteName = "kuang_1";
                break;
            case RankPrizeType.honor:
                icon.GetComponent<UISprite>().spriteName = "ding_5_3";
                frame.GetComponent<UISprite>().spriteName = "kuang_4";
                break;
            case RankPrizeType.levelTicket:
                icon.GetComponent<UISprite>().spriteName = "ding_5_6";
                frame.GetComponent<UISprite>().spriteName = "kuang_3";
                break;
            }
        }
    }
}
