/*
 * Grants the dragon wish. Each button handler names a reward type, and AskServerForWish sends it
 * to the server as "dragonWish" only when the hero has at least seven dragon balls.
 * HandlerServerEvent handles the reply: it takes the win table's row of the returned type, else
 * the first row, then pays and shows that reward, resets the balls to zero, saves, closes the wish
 * popup and casts "DragonWishOver".
 */
using FensaVel.UI;
using LitJson;
using UnityEngine;

namespace IxdeZo.Data
{
    /// <summary>
    /// The dragon wish: with seven dragon balls the hero asks the server for one wish; its reply
    /// pays the wish's reward (the win table's row of that reward type, else its first) and spends the balls.
    /// </summary>
    public class AdvRewardManager : Singleton<AdvRewardManager>
    {
        /// <summary>
        /// Subscribes to server replies; without this, a wish request would never be paid.
        /// </summary>
        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            ServerManager.Instance.OnServerMessageEvent += HandlerServerEvent;
        }

        public void AskServerForWishGold(GameObject btn)
        {
            AskServerForWish(CommonRewardType.Gold);
        }

        public void AskServerForWishGenius(GameObject btn)
        {
            AskServerForWish(CommonRewardType.GeniusFrag);
        }

        public void AskServerForWishDiamond(GameObject btn)
        {
            AskServerForWish(CommonRewardType.Diamond);
        }

        public void AskServerForWishPet(GameObject btn)
        {
            AskServerForWish(CommonRewardType.PetFrag);
        }

        public void AskServerForJewel(GameObject btn)
        {
            AskServerForWish(CommonRewardType.Jewel);
        }

        public void AskServerForWishTotem(GameObject btn)
        {
            AskServerForWish(CommonRewardType.Item);
        }

        private void AskServerForWish(CommonRewardType type)
        {
            if (Singleton<AdventureManager>.Instance.DragonBallNum < 7)
            {
                return;
            }
            JsonData jd = new JsonData();
            // The type is sent as its enum name, e.g. "Gold", and the reply's Type is matched
            // against RewardType.ToString() in the same form.
            jd["Type"] = type.ToString();
            MonoSingleton<ServerManager>.Instance.Send("dragonWish", jd, "dragonWish");
        }

        public void HandlerServerEvent(string eventName, JsonData data)
        {
            if (eventName != "dragonWish" || !(bool)data["isSuccess"])
            {
                return;
            }
            string type = data["Type"].ToString();
            // Example: a reply Type of "Diamond" takes the first win row whose RewardType is
            // Diamond; with no such row, row 0 is used.
            AdvRewardData row = MonoSingleton<LocalData>.Instance.AdvWinRewardDataList.Find(t => t.RewardType.ToString() == type) ?? MonoSingleton<LocalData>.Instance.AdvWinRewardDataList[0];
            CommonRewardData reward = RewardHelper.GetCommonReward(row.RewardType, row.RewardId, row.Num);
            RewardHelper.GetReward(reward, RewardSourceType.Other);
            // Resetting to zero before saving means the next wish needs seven newly gathered
            // balls.
            Singleton<AdventureManager>.Instance.DragonBallNum = 0;
            Singleton<AdventureManager>.Instance.Save();
            Singleton<MMUIManager>.Instance.CloseWindow("DragonWishPopup");
            RewardHelper.ShowCommonRewardPopup(reward);
            Singleton<MessageManager>.Instance.CastEvent("Adventure", "DragonWishOver");
        }
    }
}
