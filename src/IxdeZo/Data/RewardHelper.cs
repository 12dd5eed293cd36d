using System.Collections.Generic;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.Data
{
    /// <summary>
    /// Makes rewards, grants them to the current hero and shows them.
    /// </summary>
    public static class RewardHelper
    {
        public static CommonRewardData GetCommonReward(CommonRewardType type, int id, int num)
        {
            return new CommonRewardData(type, id, num);
        }

        /// <summary>
        /// Adds the reward to what the current hero has, and saves it; guild gold goes to the
        /// guild's purse, courage essence to the world boss's. Soul coins, VIP value and fashion
        /// vouchers are kept by other modules and are not granted here.
        /// </summary>
        public static void GetReward(CommonRewardData reward, RewardSourceType source)
        {
            HeroInfo hero = User.Me.CurHero;
            switch (reward.RewardType)
            {
                case CommonRewardType.Gold:
                    hero.Gold += reward.Value;
                    hero.SaveCommonData();
                    break;
                case CommonRewardType.Diamond:
                    hero.Diamond += reward.Value;
                    hero.SaveCommonData();
                    break;
                case CommonRewardType.Honour:
                    hero.CurrentHonour += reward.Value;
                    hero.TotalHonour += reward.Value;
                    hero.SaveCommonData();
                    break;
                case CommonRewardType.GuildGold:
                    Singleton<GuildDataManager>.Instance.MyGuildGoldNumber += reward.Value;
                    break;
                case CommonRewardType.CourageEssence:
                    Singleton<WorldBossManager>.Instance.MyCourageEssenceNumber += reward.Value;
                    break;
                case CommonRewardType.Melten:
                    hero.MeltValue += reward.Value;
                    hero.SaveCommonData();
                    break;
                case CommonRewardType.Equip:
                    hero.ForceAddEquipToBag(reward.Equip, source, true);
                    break;
                case CommonRewardType.Item:
                    hero.AddNewItem(reward.Item, reward.Value, source);
                    break;
                case CommonRewardType.GeniusFrag:
                    hero.AddGeniusFrag(reward.Genius.Id, reward.Value);
                    break;
                case CommonRewardType.Genius:
                    hero.GainNewGenius(reward.Genius);
                    break;
                case CommonRewardType.Fashion:
                    hero.GainFashion(reward.fashion);
                    break;
                case CommonRewardType.PetFrag:
                    Singleton<PetManager>.Instance.AddPetFrag(reward.pet.PetID, reward.Value);
                    break;
                case CommonRewardType.Pet:
                    Singleton<PetManager>.Instance.GainPet(reward.pet.PetID);
                    break;
                case CommonRewardType.Jewel:
                    Singleton<JewelManager>.Instance.AddJewel(reward.RewardId, reward.Value);
                    break;
            }
        }

        public static void GetReward(List<CommonRewardData> rewardList, RewardSourceType source)
        {
            foreach (CommonRewardData reward in rewardList)
            {
                GetReward(reward, source);
            }
        }

        /// <summary>
        /// Reports the rewards to the analytics log as produced. The log has no field for the
        /// reason of the change, so changeType is not part of the entry.
        /// </summary>
        public static void RewardFigureOut(List<CommonRewardData> rewardList, IxviVexDataLog.ChangeType changeType)
        {
            foreach (CommonRewardData reward in rewardList)
            {
                RewardFigureOut(changeType, reward);
            }
        }

        public static void RewardFigureOut(IxviVexDataLog.ChangeType changeType, CommonRewardData reward)
        {
            IxviVexDataLog.LogItemProduce(reward.RewardId, reward.ToString(), reward.Value, GetOwnedNum(reward), RewardSourceType.Other, (int)reward.RewardType);
        }

        /// <summary>
        /// How much of what the reward gives the current hero has; 0 for what the hero does not
        /// count.
        /// </summary>
        private static int GetOwnedNum(CommonRewardData reward)
        {
            HeroInfo hero = User.Me.CurHero;
            switch (reward.RewardType)
            {
                case CommonRewardType.Gold:
                    return (int)hero.Gold;
                case CommonRewardType.Diamond:
                    return hero.Diamond;
                case CommonRewardType.Honour:
                    return hero.CurrentHonour;
                case CommonRewardType.Melten:
                    return hero.MeltValue;
                case CommonRewardType.Item:
                    return hero.ItemInfoList.ContainsKey(reward.Item) ? hero.ItemInfoList[reward.Item] : 0;
                case CommonRewardType.GeniusFrag:
                    return hero.GeniusFragList.ContainsKey(reward.RewardId) ? hero.GeniusFragList[reward.RewardId] : 0;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Makes the object a button (tap feedback), unless it is one already.
        /// </summary>
        public static void AddButtonEvent(GameObject btn)
        {
            if (btn.GetComponent<UIButton>() == null)
            {
                btn.AddComponent<UIButton>();
            }
        }

        /// <summary>
        /// Makes the object a button that opens the reward's tips.
        /// </summary>
        public static void AddButtonEvent(GameObject btn, CommonRewardData reward)
        {
            AddButtonEvent(btn);
            UIEventListener.Get(btn).onClick = go => ShowCommonRewardTips(reward);
        }

        /// <summary>
        /// Queues the "PetDrawingPopup" window with a draw's rewards, the action to run when it
        /// closes ("CallBack") and the one that draws again ("AgainCallBack").
        /// </summary>
        public static void ShowPetDrawingPopUp(List<CommonRewardData> rewardList, System.Action onClose, System.Action onAgain)
        {
            MMUIManager.Instance.EnqueueNewPopup("PetDrawingPopup", MMUIHelper.Hash("RewardList", rewardList, "CallBack", onClose, "AgainCallBack", onAgain));
        }

        /// <summary>
        /// Takes the price in gold or diamonds from the current hero and saves it (guild gold from
        /// the guild's purse, soul coins from the guild battle's); when the hero has less, shows
        /// lackMessage, takes nothing and answers false.
        /// </summary>
        public static bool IsCostAvailable(UsedItemType type, int price, string lackMessage, IxviVexDataLog.ConsumeChangeType consumeType)
        {
            HeroInfo hero = User.Me.CurHero;
            float has = type == UsedItemType.Gold ? hero.Gold : type == UsedItemType.Diamond ? hero.Diamond
                : type == UsedItemType.GuildGold ? (int)Singleton<GuildDataManager>.Instance.MyGuildGoldNumber
                : type == UsedItemType.SoulCoin ? Singleton<GuildBattleManager>.Instance.MySoulCoinNumber : 0;
            if (has < price)
            {
                MessageHelper.ShowShortMessage(lackMessage);
                return false;
            }
            if (type == UsedItemType.GuildGold)
            {
                Singleton<GuildDataManager>.Instance.MyGuildGoldNumber -= price;
                return true;
            }
            if (type == UsedItemType.SoulCoin)
            {
                Singleton<GuildBattleManager>.Instance.MySoulCoinNumber -= price;
                return true;
            }
            if (type == UsedItemType.Gold)
            {
                hero.Gold -= price;
            }
            else
            {
                hero.Diamond -= price;
            }
            hero.SaveCommonData();
            return true;
        }

        /// <summary>Shows the chest to be opened ("GeniusChestPopup").</summary>
        public static void ShowStageChest(EDStageChestInfo chest)
        {
            MMUIManager.Instance.OpenWindow("GeniusChestPopup", MMUIHelper.Hash("StageChest", chest));
        }

        public static void ShowCommonRewardPopup(CommonRewardData reward)
        {
            ShowCommonRewardPopup(new List<CommonRewardData> { reward });
        }

        public static void ShowCommonRewardPopup(CommonRewardData[] rewards)
        {
            ShowCommonRewardPopup(new List<CommonRewardData>(rewards));
        }

        /// <summary>
        /// Queues the "CommonRewardPopup" window with the rewards and the action to run when it
        /// closes ("CallBack").
        /// </summary>
        public static void ShowCommonRewardPopup(List<CommonRewardData> rewardList, System.Action onClose)
        {
            MMUIManager.Instance.EnqueueNewPopup("CommonRewardPopup", MMUIHelper.Hash("RewardList", rewardList, "CallBack", onClose));
        }

        /// <summary>
        /// Queues the "CommonRewardPopup" window with the rewards ("RewardList"), after delay
        /// seconds; when showTime is above 0 the window is closed that many seconds after it is
        /// queued.
        /// </summary>
        public static void ShowCommonRewardPopup(List<CommonRewardData> rewardList, float delay = 0f, float showTime = 0f)
        {
            System.Action open = () => MMUIManager.Instance.EnqueueNewPopup("CommonRewardPopup", MMUIHelper.Hash("RewardList", rewardList));
            if (delay > 0f)
            {
                TimeHelper.StartDelayAction(open, delay);
            }
            else
            {
                open();
            }
            if (showTime > 0f)
            {
                TimeHelper.StartDelayAction(() => MMUIManager.Instance.CloseWindow("CommonRewardPopup"), delay + showTime);
            }
        }

        /// <summary>
        /// Opens the popup in which the player chooses the reward of a choose box.
        /// </summary>
        public static void ShowChooseReward(ItemInfo item)
        {
            MMUIManager.Instance.OpenWindow("ChooseRewardPopup", MMUIHelper.Hash("ItemInfo", item));
        }

        /// <summary>
        /// Puts the object under the parent with that local scale and position, and returns it.
        /// </summary>
        public static UnityEngine.GameObject AddPrefab(UnityEngine.Transform parent, UnityEngine.GameObject go, UnityEngine.Vector3 scale, UnityEngine.Vector3 position)
        {
            go.transform.parent = parent;
            go.transform.localScale = scale;
            go.transform.localPosition = position;
            return go;
        }

        /// <summary>
        /// Opens the tips window that describes the reward.
        /// </summary>
        public static void ShowCommonRewardTips(CommonRewardData reward)
        {
            MMUIManager.Instance.OpenWindow("EDCommonTipsPopup", MMUIHelper.Hash("ThisReward", reward));
        }
    }
}
