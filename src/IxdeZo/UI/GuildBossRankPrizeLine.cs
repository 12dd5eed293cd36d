/*
 * Fills one row of a guild boss rank reward list and shows a reward tip when either reward frame
 * is tapped. Awake binds the child widgets by name and hooks the two frame objects' clicks. Init
 * then stores the row's GuildBossRankRewardData and writes the rank text. It also toggles the
 * alternating background and, for each of the two rewards, shows one of three icon objects and
 * sets the icon and frame sprites from the reward type string. The click handlers read the same
 * stored data to build a CommonRewardData for RewardHelper, so Init has to run before either frame
 * is tapped.
 */
using UnityEngine;

using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    [XLua.Hotfix(XLua.HotfixFlag.Stateless)]
    public class GuildBossRankPrizeLine:MonoBehaviour
    {
        #region UIRes

        /// <summary>
        /// Label that Init fills with the row's Rank text.
        /// </summary>
        private GameObject insLabel;
        private GameObject prize1Icon;
        private GameObject jewel1Icon;
        private GameObject item1Icon;
        /// <summary>
        /// Frame behind the first reward: Init sets its sprite from the reward type, and its click
        /// opens the first reward's tip.
        /// </summary>
        private GameObject prize1K;
        private GameObject prize1Label;

        private GameObject prize2Icon;
        private GameObject jewel2Icon;
        private GameObject item2Icon;
        private GameObject prize2K;
        private GameObject prize2Label;

        /// <summary>
        /// Background that Init shows only on odd-numbered rows, giving alternating row shading.
        /// </summary>
        private GameObject bg;

        #endregion
        /// <summary>
        /// Row data set by Init. Both click handlers read its type, id and count fields, so it
        /// stays null until Init runs.
        /// </summary>
        private GuildBossRankRewardData thisReward;

        void Awake()
        {
            // Widgets are bound here so that Init, which writes to all of them, finds them already
            // set.
            LoadContent();
        }

        private void LoadContent()
        {
            // Each field is bound by child object name, so these strings must match the names of
            // the objects in the row prefab.
            insLabel = MMUIHelper.FindDeepChild(gameObject, "insLabel").gameObject;
            prize1Icon = MMUIHelper.FindDeepChild(gameObject, "prize1Icon").gameObject;
            jewel1Icon = MMUIHelper.FindDeepChild(gameObject, "jewel1Icon").gameObject;
            item1Icon = MMUIHelper.FindDeepChild(gameObject, "item1Icon").gameObject;
            prize1K = MMUIHelper.FindDeepChild(gameObject, "prize1K").gameObject;
            prize1Label = MMUIHelper.FindDeepChild(gameObject, "prize1Label").gameObject;

            prize2Icon = MMUIHelper.FindDeepChild(gameObject, "prize2Icon").gameObject;
            jewel2Icon = MMUIHelper.FindDeepChild(gameObject, "jewel2Icon").gameObject;
            item2Icon = MMUIHelper.FindDeepChild(gameObject, "item2Icon").gameObject;
            prize2K = MMUIHelper.FindDeepChild(gameObject, "prize2K").gameObject;
            prize2Label = MMUIHelper.FindDeepChild(gameObject, "prize2Label").gameObject;

            bg = MMUIHelper.FindDeepChild(gameObject, "bg").gameObject;

            // Only the two frames receive click handlers; tapping the icons or count labels goes
            // through whatever collider the frames provide.
            UIEventListener.Get(prize1K).onClick = ShowPrize1;

            UIEventListener.Get(prize2K).onClick = ShowPrize2;
        }

        /// <summary>
        /// Maps the first reward's type string to a CommonRewardType and count, then shows the tip.
        /// Item and jewel rewards also pass the definition looked up by RewardID1. For example,
        /// RewardType1 "honor" with RewardNum1 20 yields an Honour reward of 20.
        /// </summary>
        private void ShowPrize1(GameObject button)
        {
            // Starting value that is kept when RewardType1 matches none of the six cases, so the
            // tip always receives a reward object.
            CommonRewardData rewardData = new CommonRewardData(CommonRewardType.Gold, 100);

            switch (thisReward.RewardType1)
            {
                case "diamond":
                {
                    rewardData = new CommonRewardData(CommonRewardType.Diamond, thisReward.RewardNum1);
                    break;
                }
                case "guildGold":
                {
                    rewardData = new CommonRewardData(CommonRewardType.GuildGold, thisReward.RewardNum1);
                    break;
                }
                case "gold":
                {
                    rewardData = new CommonRewardData(CommonRewardType.Gold, thisReward.RewardNum1);
                    break;
                }
                case "honor":
                {
                    // The data string is "honor" while the enum member is Honour, so the match has
                    // to stay on the data's spelling.
                    rewardData = new CommonRewardData(CommonRewardType.Honour, thisReward.RewardNum1);
                    break;
                }
                case "item":
                {
                    // The item definition is looked up in ItemManager's dictionary by RewardID1
                    // and passed along with the count.
                    rewardData = new CommonRewardData(CommonRewardType.Item, ItemManager.Instance.AllItemDic[thisReward.RewardID1], thisReward.RewardNum1);
                    break;
                }
                case "jewel":
                {
                    // The jewel definition is taken from JewelManager's collection indexed by
                    // RewardID1.
                    rewardData = new CommonRewardData(CommonRewardType.Jewel, 
                        JewelManager.Instance.AllJewelList[thisReward.RewardID1], thisReward.RewardNum1);
                    break;
                }
            }

            RewardHelper.ShowCommonRewardTips(rewardData);
        }

        /// <summary>
        /// Same mapping as ShowPrize1 but over RewardType2, RewardID2 and RewardNum2; a change to
        /// one switch needs the other kept in step.
        /// </summary>
        private void ShowPrize2(GameObject button)
        {
            CommonRewardData rewardData = new CommonRewardData(CommonRewardType.Gold, 100);

            switch (thisReward.RewardType2)
            {
                case "diamond":
                    {
                        rewardData = new CommonRewardData(CommonRewardType.Diamond, thisReward.RewardNum2);

                        break;
                    }
                case "guildGold":
                    {
                        rewardData = new CommonRewardData(CommonRewardType.GuildGold, thisReward.RewardNum2);

                        break;
                    }
                case "gold":
                    {
                        rewardData = new CommonRewardData(CommonRewardType.Gold, thisReward.RewardNum2);

                        break;
                    }
                case "honor":
                    {
                        rewardData = new CommonRewardData(CommonRewardType.Honour, thisReward.RewardNum2);

                        break;
                    }
                case "item":
                    {
                        rewardData = new CommonRewardData(CommonRewardType.Item, ItemManager.Instance.AllItemDic[thisReward.RewardID2], thisReward.RewardNum2);

                        break;
                    }
                case "jewel":
                    {
                        rewardData = new CommonRewardData(CommonRewardType.Jewel,
                        JewelManager.Instance.AllJewelList[thisReward.RewardID2], thisReward.RewardNum2);

                        break;
                    }
            }

            RewardHelper.ShowCommonRewardTips(rewardData);
        }

        /// <summary>
        /// i is the row's position in the list. With C# remainder, i = 1 or 3 shows bg, while i =
        /// 0, 2 or a negative odd value (remainder -1) hides it.
        /// </summary>
        public void Init(GuildBossRankRewardData data, int i)
        {
            thisReward = data;

            insLabel.GetComponent<UILabel>().text = data.Rank; 

            // Hiding first and then showing only for odd i leaves bg in a definite state whatever
            // it held before.
            bg.SetActive(false);
            if (i % 2 == 1)
                bg.SetActive(true);

            // Each case enables exactly one of the three first-reward icon objects and sets both
            // its sprite and the frame sprite. Gold, diamond and guildGold use fixed sprite names
            // on prize1Icon. Item and jewel instead ask ItemUIUtil or JewelUIUtil for the sprites
            // of the definition looked up by RewardID1. A type outside these five leaves the icons
            // and frame as they were.
            switch (data.RewardType1)
            {
                case "gold":
                {
                    prize1Icon.SetActive(true);
                    item1Icon.SetActive(false);
                    jewel1Icon.SetActive(false);
                    prize1Icon.GetComponent<UISprite>().spriteName = "ding_5_1";
                    prize1K.GetComponent<UISprite>().spriteName = "kuang_5";
                    break;
                }
                case "diamond":
                {
                    prize1Icon.SetActive(true);
                    item1Icon.SetActive(false);
                    jewel1Icon.SetActive(false);
                    prize1Icon.GetComponent<UISprite>().spriteName = "ding_5_2";
                    prize1K.GetComponent<UISprite>().spriteName = "kuang_1";
                    break;
                }
                case "guildGold":
                {
                    prize1Icon.SetActive(true);
                    item1Icon.SetActive(false);
                    jewel1Icon.SetActive(false);
                    prize1Icon.GetComponent<UISprite>().spriteName = "ding_5_15";
                    prize1K.GetComponent<UISprite>().spriteName = "kuang_1";
                    break;
                }
                case "item":
                {
                    prize1Icon.SetActive(false);
                    item1Icon.SetActive(true);
                    jewel1Icon.SetActive(false);
                    item1Icon.GetComponent<UISprite>().spriteName = 
                        ItemUIUtil.GetItemSpriteName(ItemManager.Instance.AllItemDic[thisReward.RewardID1]);
                    prize1K.GetComponent<UISprite>().spriteName =
                        ItemUIUtil.GetItemFrameSpriteName(ItemManager.Instance.AllItemDic[thisReward.RewardID1]);
                    break;
                }
                case "jewel":
                {
                    prize1Icon.SetActive(false);
                    item1Icon.SetActive(false);
                    jewel1Icon.SetActive(true);
                    jewel1Icon.GetComponent<UISprite>().spriteName =
                        JewelUIUtil.GetJewelSpriteName(JewelManager.Instance.AllJewelList[thisReward.RewardID1]);
                    prize1K.GetComponent<UISprite>().spriteName =
                        JewelUIUtil.GetJewelFrameName(JewelManager.Instance.AllJewelList[thisReward.RewardID1]);
                    break;
                }
            }

            // Count text is set whatever the type, e.g. RewardNum1 250 gives "x250".
            prize1Label.GetComponent<UILabel>().text = "x" + data.RewardNum1.ToString();

            // The second reward follows the same per-type rules, applied to the
            // prize2/item2/jewel2 objects with RewardID2.
            switch (data.RewardType2)
            {
                case "gold":
                {
                    prize2Icon.SetActive(true);
                    item2Icon.SetActive(false);
                    jewel2Icon.SetActive(false);
                    prize2Icon.GetComponent<UISprite>().spriteName = "ding_5_1";
                    prize2K.GetComponent<UISprite>().spriteName = "kuang_5";
                    break;
                }
                case "diamond":
                {
                    prize2Icon.SetActive(true);
                    item2Icon.SetActive(false);
                    jewel2Icon.SetActive(false);
                    prize2Icon.GetComponent<UISprite>().spriteName = "ding_5_2";
                    prize2K.GetComponent<UISprite>().spriteName = "kuang_1";
                    break;
                }
                case "guildGold":
                {
                    prize2Icon.SetActive(true);
                    item2Icon.SetActive(false);
                    jewel2Icon.SetActive(false);
                    prize2Icon.GetComponent<UISprite>().spriteName = "ding_5_15";
                    prize2K.GetComponent<UISprite>().spriteName = "kuang_1";
                    break;
                }
                case "item":
                {
                    prize2Icon.SetActive(false);
                    item2Icon.SetActive(true);
                    jewel2Icon.SetActive(false);
                    item2Icon.GetComponent<UISprite>().spriteName =
                        ItemUIUtil.GetItemSpriteName(ItemManager.Instance.AllItemDic[thisReward.RewardID2]);
                    prize2K.GetComponent<UISprite>().spriteName =
                        ItemUIUtil.GetItemFrameSpriteName(ItemManager.Instance.AllItemDic[thisReward.RewardID2]);
                    break;
                }
                case "jewel":
                {
                    prize2Icon.SetActive(false);
                    item2Icon.SetActive(false);
                    jewel2Icon.SetActive(true);
                    jewel2Icon.GetComponent<UISprite>().spriteName =
                        JewelUIUtil.GetJewelSpriteName(JewelManager.Instance.AllJewelList[thisReward.RewardID2]);
                    prize2K.GetComponent<UISprite>().spriteName =
                        JewelUIUtil.GetJewelFrameName(JewelManager.Instance.AllJewelList[thisReward.RewardID2]);
                    break;
                }
            }

            prize2Label.GetComponent<UILabel>().text = "x" + data.RewardNum2.ToString();
        }
    }
}
