/*
 * One line of a rank reward table is drawn here, for either a world boss ranking or a guild battle
 * ranking, each with two prize slots. An Init overload stores its data record, writes the rank
 * text, stripes odd rows, and picks a visible icon and frame sprite per slot from the slot's
 * reward type string. It then writes an "x" count. Clicking a slot's frame calls ShowPrize1 or
 * ShowPrize2, which read the stored record back, map its type string to a CommonRewardType and
 * show a reward tip. The two data kinds use different type strings: the world boss records use
 * lowercase names such as "item", while the guild battle records use "Item" and "SoulCoin".
 */
using UnityEngine;

using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    /// <summary>
    /// 世界BOSS排行奖励UI
    /// </summary>
    [XLua.Hotfix(XLua.HotfixFlag.Stateless)]
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public class WorldBossRankPrizeLineUI : MonoBehaviour
    {
        /// <summary>
        /// Awake runs LoadContent, so Init must be called after the row has woken, or every widget
        /// field is still null.
        /// </summary>
        private void Awake()
        {
            LoadContent();
        }

        /// <summary>
        /// This label receives the row's rank text from either Init overload.
        /// </summary>
        private GameObject insLabel;
        
        /// <summary>
        /// These make up slot one. prize1Icon is the generic icon for currencies, item1Icon and
        /// jewel1Icon are the alternatives, and a recognized type leaves exactly one of the three
        /// active. prize1K is the frame sprite and also the click target, and prize1Label holds the
        /// count.
        /// </summary>
        private GameObject prize1Icon;
        private GameObject jewel1Icon;
        private GameObject item1Icon;
        private GameObject prize1K;
        private GameObject prize1Label;


        private GameObject prize2Icon;
        private GameObject jewel2Icon;
        private GameObject item2Icon;
        private GameObject prize2K;
        private GameObject prize2Label;

        private GameObject bg;

        /// <summary>
        /// Each field is written by its matching Init overload and read by the click handlers.
        /// Neither is ever reset, so a row given both kinds keeps both, and the guild battle type
        /// then wins in the handlers.
        /// </summary>
        private WorldBossRankRewardData thisReward;
        private GuildBattleRankRewardData thisBattleReward;

        #region 接口

        private void LoadContent()
        {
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


            // Clicks are bound to the frame objects, not to the icons inside them.
            UIEventListener.Get(prize1K).onClick = ShowPrize1;
            UIEventListener.Get(prize2K).onClick = ShowPrize2;
        }

        /// <summary>
        /// The tip for slot one is built here. The default of 100 gold stays in place when no data
        /// is stored yet or when the type string matches no case, so the tip then shows 100 gold.
        /// The "item" and "jewel" cases look the reward up by RewardID1 in the item dictionary or
        /// the jewel list before building the tip.
        /// </summary>
        private void ShowPrize1(GameObject button)
        {
            CommonRewardData firstPrize = new CommonRewardData(CommonRewardType.Gold, 100);
            string rewardType = string.Empty;
            if (thisReward != null)
            {
                rewardType = thisReward.RewardType1;
            }
            // This check runs after the world boss check, so a stored guild battle type replaces
            // the world boss type.
            if (thisBattleReward != null)
            {
                rewardType = thisBattleReward.RewardType1;
            }
            switch (rewardType)
            {
                // All the lowercase cases read the id and count from thisReward. Only the "Item"
                // case reads thisBattleReward.
                case "diamond":
                    firstPrize = new CommonRewardData(CommonRewardType.Diamond, thisReward.RewardNum1);
                    break;
                case "guildGold":
                    firstPrize = new CommonRewardData(CommonRewardType.GuildGold, thisReward.RewardNum1);
                    break;
                case "gold":
                    firstPrize = new CommonRewardData(CommonRewardType.Gold, thisReward.RewardNum1);
                    break;
                case "honor":
                    firstPrize = new CommonRewardData(CommonRewardType.Honour, thisReward.RewardNum1);
                    break;
                case "item":
                    firstPrize = new CommonRewardData(CommonRewardType.Item, ItemManager.Instance.AllItemDic[thisReward.RewardID1], thisReward.RewardNum1);
                    break;
                case "jewel":
                    firstPrize = new CommonRewardData(CommonRewardType.Jewel, JewelManager.Instance.AllJewelList[thisReward.RewardID1], thisReward.RewardNum1);
                    break;
                case "courageEssence":
                    firstPrize = new CommonRewardData(CommonRewardType.CourageEssence, thisReward.RewardNum1);
                    break;
                // For "SoulCoin" the handler returns early and no tip appears.
                case "SoulCoin":
                    return;
                // Matching is case-sensitive, so "Item" is a separate case from "item" and handles
                // the guild battle form.
                case "Item":
                    firstPrize = new CommonRewardData(CommonRewardType.Item, ItemManager.Instance.AllItemDic[thisBattleReward.RewardID1], thisBattleReward.RewardNum1);
                    break;
                default:
                    break;
            }

            RewardHelper.ShowCommonRewardTips(firstPrize);
        }

        /// <summary>
        /// Slot two is handled the same way as slot one, using RewardType2, RewardID2 and
        /// RewardNum2. A change to one type mapping needs the same change in both handlers.
        /// </summary>
        private void ShowPrize2(GameObject button)
        {
            CommonRewardData secondPrize = new CommonRewardData(CommonRewardType.Gold, 100);
            string rewardType = string.Empty;
            if (thisReward != null)
            {
                rewardType = thisReward.RewardType2;
            }
            if (thisBattleReward != null)
            {
                rewardType = thisBattleReward.RewardType2;
            }
            switch (rewardType)
            {
                case "diamond":
                    secondPrize = new CommonRewardData(CommonRewardType.Diamond, thisReward.RewardNum2);
                    break;
                case "guildGold":
                    secondPrize = new CommonRewardData(CommonRewardType.GuildGold, thisReward.RewardNum2);
                    break;
                case "gold":
                    secondPrize = new CommonRewardData(CommonRewardType.Gold, thisReward.RewardNum2);
                    break;
                case "honor":
                    secondPrize = new CommonRewardData(CommonRewardType.Honour, thisReward.RewardNum2);
                    break;
                case "item":
                    secondPrize = new CommonRewardData(CommonRewardType.Item, ItemManager.Instance.AllItemDic[thisReward.RewardID2], thisReward.RewardNum2);
                    break;
                case "jewel":
                    secondPrize = new CommonRewardData(CommonRewardType.Jewel, JewelManager.Instance.AllJewelList[thisReward.RewardID2], thisReward.RewardNum2);
                    break;
                case "courageEssence":
                    secondPrize = new CommonRewardData(CommonRewardType.CourageEssence, thisReward.RewardNum2);
                    break;
                case "SoulCoin":
                    return;
                case "Item":
                    secondPrize = new CommonRewardData(CommonRewardType.Item, ItemManager.Instance.AllItemDic[thisBattleReward.RewardID2], thisBattleReward.RewardNum2);
                    break;
                default:
                    break;
            }

            RewardHelper.ShowCommonRewardTips(secondPrize);
        }

        /// <summary>
        /// A world boss reward line is set up here. The index i only drives striping: rows 0, 1, 2
        /// and 3 get the background off, on, off and on. A type string that matches no case leaves
        /// the slot's icons and frame exactly as the prefab or an earlier Init left them, while the
        /// count label is still rewritten.
        /// </summary>
        public void Init(WorldBossRankRewardData data, int i)
        {
            thisReward = data;
            insLabel.GetComponent<UILabel>().text = data.Rank;
            // The stripe is hidden first, so a reused even row does not keep an earlier row's
            // background.
            bg.SetActive(false);
            if (i % 2 == 1)
            {
                bg.SetActive(true);
            }
            //替换奖励1icon
            switch (data.RewardType1)
            {
                // Gold, diamond, guild gold and courage essence each use one fixed pair of atlas
                // sprite names on the generic icon and the frame.
                case "gold":
                    prize1Icon.SetActive(true);
                    item1Icon.SetActive(false);
                    jewel1Icon.SetActive(false);
                    prize1Icon.GetComponent<UISprite>().spriteName = "ding_5_1";
                    prize1K.GetComponent<UISprite>().spriteName = "kuang_5";
                    break;
                case "diamond":
                    prize1Icon.SetActive(true);
                    item1Icon.SetActive(false);
                    jewel1Icon.SetActive(false);
                    prize1Icon.GetComponent<UISprite>().spriteName = "ding_5_2";
                    prize1K.GetComponent<UISprite>().spriteName = "kuang_1";
                    break;
                case "guildGold":
                    prize1Icon.SetActive(true);
                    item1Icon.SetActive(false);
                    jewel1Icon.SetActive(false);
                    prize1Icon.GetComponent<UISprite>().spriteName = "ding_5_15";
                    prize1K.GetComponent<UISprite>().spriteName = "kuang_1";
                    break;
                // For items, both the icon and the frame sprites come from ItemUIUtil, using the
                // item found by RewardID1 in AllItemDic.
                case "item":
                    prize1Icon.SetActive(false);
                    item1Icon.SetActive(true);
                    jewel1Icon.SetActive(false);
                    ///替换成道具icon   道具的icon和框的接口    
                    item1Icon.GetComponent<UISprite>().spriteName = ItemUIUtil.GetItemSpriteName(ItemManager.Instance.AllItemDic[thisReward.RewardID1]);                    
                    prize1K.GetComponent<UISprite>().spriteName = ItemUIUtil.GetItemFrameSpriteName(ItemManager.Instance.AllItemDic[thisReward.RewardID1]);
                    break;
                // For jewels, the entry at RewardID1 in AllJewelList gives both sprites through
                // JewelUIUtil.
                case "jewel":
                    prize1Icon.SetActive(false);
                    item1Icon.SetActive(false);
                    jewel1Icon.SetActive(true);
                    jewel1Icon.GetComponent<UISprite>().spriteName = JewelUIUtil.GetJewelSpriteName(JewelManager.Instance.AllJewelList[thisReward.RewardID1]);                                       
                    prize1K.GetComponent<UISprite>().spriteName = JewelUIUtil.GetJewelFrameName(JewelManager.Instance.AllJewelList[thisReward.RewardID1]);
                    break;
                case "courageEssence":
                    prize1Icon.SetActive(true);
                    item1Icon.SetActive(false);
                    jewel1Icon.SetActive(false);
                    prize1Icon.GetComponent<UISprite>().spriteName = "ding_5_21";
                    prize1K.GetComponent<UISprite>().spriteName = "kuang_5";
                    //替换成 世界BOSS的传奇勇气的icon和框
                    break;
                default:
                    break;
            }
            // The count is written for every type, so RewardNum1 5 shows "x5".
            prize1Label.GetComponent<UILabel>().text = "x" + data.RewardNum1.ToString();


            // Slot two gets the same mapping from RewardType2, RewardID2 and RewardNum2.
            switch (data.RewardType2)
            {
                case "gold":
                    prize2Icon.SetActive(true);
                    item2Icon.SetActive(false);
                    jewel2Icon.SetActive(false);
                    prize2Icon.GetComponent<UISprite>().spriteName = "ding_5_1";
                    prize2K.GetComponent<UISprite>().spriteName = "kuang_5";
                    break;
                case "diamond":
                    prize2Icon.SetActive(true);
                    item2Icon.SetActive(false);
                    jewel2Icon.SetActive(false);
                    prize2Icon.GetComponent<UISprite>().spriteName = "ding_5_2";
                    prize2K.GetComponent<UISprite>().spriteName = "kuang_1";
                    break;
                case "guildGold":
                    prize2Icon.SetActive(true);
                    item2Icon.SetActive(false);
                    jewel2Icon.SetActive(false);
                    prize2Icon.GetComponent<UISprite>().spriteName = "ding_5_15";
                    prize2K.GetComponent<UISprite>().spriteName = "kuang_1";
                    break;

                case "item":
                    prize2Icon.SetActive(false);
                    item2Icon.SetActive(true);
                    jewel2Icon.SetActive(false);
                    ///替换成道具icon   道具的icon和框的接口  
                    item2Icon.GetComponent<UISprite>().spriteName = ItemUIUtil.GetItemSpriteName(ItemManager.Instance.AllItemDic[thisReward.RewardID2]);
                    prize2K.GetComponent<UISprite>().spriteName = ItemUIUtil.GetItemFrameSpriteName(ItemManager.Instance.AllItemDic[thisReward.RewardID2]);
                    break;
                case "jewel":
                    prize2Icon.SetActive(false);
                    item2Icon.SetActive(false);
                    jewel2Icon.SetActive(true);
                    jewel2Icon.GetComponent<UISprite>().spriteName = JewelUIUtil.GetJewelSpriteName(JewelManager.Instance.AllJewelList[thisReward.RewardID2]);
                    prize2K.GetComponent<UISprite>().spriteName = JewelUIUtil.GetJewelFrameName(JewelManager.Instance.AllJewelList[thisReward.RewardID2]);
                    break;
                case "courageEssence":
                    prize2Icon.SetActive(true);
                    item2Icon.SetActive(false);
                    jewel2Icon.SetActive(false);
                    prize2Icon.GetComponent<UISprite>().spriteName = "ding_5_21";
                    prize2K.GetComponent<UISprite>().spriteName = "kuang_5";
                    //替换成 世界BOSS的传奇勇气的icon和框
                    break;
                default:
                    break;
            }
            prize2Label.GetComponent<UILabel>().text = "x" + data.RewardNum2.ToString();
        }

        /// <summary>
        /// A guild battle reward line is set up here. It stripes rows the same way, but only
        /// "SoulCoin" and "Item" are recognized, so world boss strings such as "gold" leave the
        /// slot's icons untouched. Item sprites are looked up from this data argument, which is the
        /// same record stored in thisBattleReward.
        /// </summary>
        public void Init(GuildBattleRankRewardData data, int i)
        {
            thisBattleReward = data;
            insLabel.GetComponent<UILabel>().text = data.Rank;
            bg.SetActive(false);
            if (i % 2 == 1)
            {
                bg.SetActive(true);
            }
            //替换奖励1icon
            switch (data.RewardType1)
            {
                // SoulCoin uses the generic icon with one fixed sprite and frame pair.
                case "SoulCoin":
                    prize1Icon.SetActive(true);
                    item1Icon.SetActive(false);
                    jewel1Icon.SetActive(false);
                    prize1Icon.GetComponent<UISprite>().spriteName = "ding_5_22";
                    prize1K.GetComponent<UISprite>().spriteName = "kuang_1";
                    break;
                case "Item":
                    prize1Icon.SetActive(false);
                    item1Icon.SetActive(true);
                    jewel1Icon.SetActive(false);
                    ///替换成道具icon   道具的icon和框的接口    
                    item1Icon.GetComponent<UISprite>().spriteName = ItemUIUtil.GetItemSpriteName(ItemManager.Instance.AllItemDic[data.RewardID1]);
                    prize1K.GetComponent<UISprite>().spriteName = ItemUIUtil.GetItemFrameSpriteName(ItemManager.Instance.AllItemDic[data.RewardID1]);
                    break;
                default:
                    break;
            }
            // The count is written whatever the type, just as in the world boss overload.
            prize1Label.GetComponent<UILabel>().text = "x" + data.RewardNum1.ToString();

            // Slot two repeats the same two cases for RewardType2.
            switch (data.RewardType2)
            {
                case "SoulCoin":
                    prize2Icon.SetActive(true);
                    item2Icon.SetActive(false);
                    jewel2Icon.SetActive(false);
                    prize2Icon.GetComponent<UISprite>().spriteName = "ding_5_22";
                    prize2K.GetComponent<UISprite>().spriteName = "kuang_1";
                    break;

                case "Item":
                    prize2Icon.SetActive(false);
                    item2Icon.SetActive(true);
                    jewel2Icon.SetActive(false);
                    ///替换成道具icon   道具的icon和框的接口  
                    item2Icon.GetComponent<UISprite>().spriteName = ItemUIUtil.GetItemSpriteName(ItemManager.Instance.AllItemDic[data.RewardID2]);
                    prize2K.GetComponent<UISprite>().spriteName = ItemUIUtil.GetItemFrameSpriteName(ItemManager.Instance.AllItemDic[data.RewardID2]);
                    break;
                default:
                    break;
            }
            prize2Label.GetComponent<UILabel>().text = "x" + data.RewardNum2.ToString();
        }
        #endregion
    }
}
