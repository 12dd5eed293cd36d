using System.Collections.Generic;
using IxdeZo.Utils;
using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// The daily sign-in: one prize a day, in the order of the prize table, and the chests of the
    /// total sign-in count. The state comes with the hero's data ("signUpData") and is saved to the
    /// server after each change; the server's daily refresh starts a new day.
    /// </summary>
    public class SignUpManager : Singleton<SignUpManager>
    {
        /// <summary>
        /// Set once SignUpWindowUI has built its prize tiles.
        /// </summary>
        public bool isUIInitialized;

        /// <summary>
        /// The prizes taken in this round; the index of the prize to take next.
        /// </summary>
        public int CurrentSignUpPositionID;

        public int TotalSignUpCount;

        /// <summary>
        /// The chest to take next; it stays on the last chest once that is taken.
        /// </summary>
        public int CurrentTotalSignUpPositionID;

        public bool AllTotalPrizesReceived;

        public bool HasSignedToday;

        public List<SignUpPrizeData> SignUpPrizeList
        {
            get { return MonoSingleton<LocalData>.Instance.SignUpPrizeDataList; }
        }

        public List<TotalSignUpPrizeData> TotalSignUpPrizeList
        {
            get { return MonoSingleton<LocalData>.Instance.TotalSignUpPrizeDataList; }
        }

        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            AccountManager.Instance.ServerDataEvent += HandleLoginOrRefreshEvent;
            MonoSingleton<ServerManager>.Instance.DailySignUpRefreshServer += ChangeToANewDay;
        }

        private void HandleLoginOrRefreshEvent(JsonData data)
        {
            if (!data.ContainsKey("signUpData"))
            {
                return;
            }
            JsonData signUp = data["signUpData"];
            CurrentSignUpPositionID = (int)signUp["SignUpCount"];
            TotalSignUpCount = (int)signUp["TotalSignUpCount"];
            CurrentTotalSignUpPositionID = (int)signUp["TotalPrizeReceived"];
            AllTotalPrizesReceived = CurrentTotalSignUpPositionID >= TotalSignUpPrizeList.Count;
            if (AllTotalPrizesReceived)
            {
                CurrentTotalSignUpPositionID = TotalSignUpPrizeList.Count - 1;
            }
            HasSignedToday = (bool)signUp["HasSignedToday"];
            NewLogicManager.Instance.hasNewSign = !HasSignedToday;
        }

        public bool IsTotalPrizeAvailable()
        {
            return !AllTotalPrizesReceived && TotalSignUpCount >= TotalSignUpPrizeList[CurrentTotalSignUpPositionID].signUpTimeNeeded;
        }

        /// <summary>
        /// Takes today's prize; a second sign-in on the same day is refused.
        /// </summary>
        public void GetASignUpPrize()
        {
            if (HasSignedToday || CurrentSignUpPositionID >= SignUpPrizeList.Count)
            {
                MessageHelper.ShowShortMessage("You have already signed in today.");
                return;
            }
            SignUpPrizeData prize = SignUpPrizeList[CurrentSignUpPositionID];
            GiveReward(RewardHelper.GetCommonReward(prize.prizeType, prize.prizeID, prize.prizeValue));
            CurrentSignUpPositionID++;
            TotalSignUpCount++;
            HasSignedToday = true;
            NewLogicManager.Instance.hasNewSign = false;
            Save();
            Singleton<MessageManager>.Instance.CastEvent("Data", "GetASignUpPrize");
        }

        /// <summary>
        /// Tapping today's prize tile signs in.
        /// </summary>
        public void TryGetSignUpPrizeFromTappingPrizeIcon(int itemID)
        {
            if (itemID == CurrentSignUpPositionID)
            {
                GetASignUpPrize();
            }
        }

        /// <summary>
        /// Takes the current chest's diamonds once the total sign-ins reach its need.
        /// </summary>
        public void GetATotalSignUpPrize()
        {
            if (!IsTotalPrizeAvailable())
            {
                MessageHelper.ShowShortMessage("Sign in more days to open this chest.");
                return;
            }
            GiveReward(new CommonRewardData(CommonRewardType.Diamond, TotalSignUpPrizeList[CurrentTotalSignUpPositionID].prizeValue));
            if (CurrentTotalSignUpPositionID < TotalSignUpPrizeList.Count - 1)
            {
                CurrentTotalSignUpPositionID++;
            }
            else
            {
                AllTotalPrizesReceived = true;
            }
            Save();
            Singleton<MessageManager>.Instance.CastEvent("Data", "GetATotalSignUpPrize");
        }

        /// <summary>
        /// A new day may be signed; after the last prize of the table a new round begins.
        /// </summary>
        public void ChangeToANewDay()
        {
            HasSignedToday = false;
            if (CurrentSignUpPositionID >= SignUpPrizeList.Count)
            {
                CurrentSignUpPositionID = 0;
            }
            NewLogicManager.Instance.hasNewSign = true;
            Singleton<MessageManager>.Instance.CastEvent("Data", "ChangeANewPrizeLabel");
        }

        private static void GiveReward(CommonRewardData reward)
        {
            RewardHelper.GetReward(reward, RewardSourceType.SignUp);
            RewardHelper.ShowCommonRewardPopup(reward);
        }

        private void Save()
        {
            JsonData data = Json.GetJsonDataWithUUID();
            data["SignUpCount"] = CurrentSignUpPositionID;
            data["TotalSignUpCount"] = TotalSignUpCount;
            data["TotalPrizeReceived"] = AllTotalPrizesReceived ? TotalSignUpPrizeList.Count : CurrentTotalSignUpPositionID;
            data["HasSignedToday"] = HasSignedToday;
            MonoSingleton<ServerManager>.Instance.Send("signUpData", data);
        }
    }
}
