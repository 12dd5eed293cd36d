/*
 * Keeps the player's standing for two paid card tiers, a month card and an ultra card, and handles
 * buying them and claiming their daily rewards. InitLocalData builds both purchase entries and
 * both daily reward lists and registers the entries with the payment manager. It must run before
 * the first login payload arrives, because HandleLoginOrRefreshEvent writes purchase counts into
 * those entries. Login and refresh payloads set the membership flags, claimed-today flags,
 * purchase counts and end date. A daily claim is a two-step exchange: a Start method sends the
 * request, and OnServerMessage routes the server's reply to the matching reward handler, which
 * grants rewards only when the reply reports success.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace IxdeZo.Data
{
    public class CardPurchaseInfo : PurchaseBaseInfo
    {
        public int RewardGold;
    }

    [XLua.Hotfix]
    [XLua.LuaCallCSharp]
    public class MonthCardManager : Singleton<MonthCardManager>
    {
        //是否是月卡尊享会员
        private bool isMonthCardUser;
        //是否是至尊月卡会员
        private bool isUltraCardUser;
        /// <summary>
        /// True once today's month-card reward is claimed. In this class it is set by a successful
        /// claim reply or by the login payload, and cleared when the payload asks for a common-data
        /// refresh.
        /// </summary>
        public bool HasTodayMonthCardGet;
        public bool HasTodayUltraCardGet;
        /// <summary>
        /// Changed only when the login payload contains isCardOpen, so otherwise it keeps its last
        /// value, which starts as false.
        /// </summary>
        public bool IsCardOpen;
        /// <summary>
        /// Replaced only when the payload carries a non-empty date string, so it stays
        /// DateTime.MinValue until the first such payload.
        /// </summary>
        public DateTime MonthCardEndDate;
        public List<CommonRewardData> MonthCardDailyReawrd;
        public List<CommonRewardData> UltraCardDailyReward;
        public CardPurchaseInfo MonthCardPurchaseInfo;
        public CardPurchaseInfo UltraCardPurchaseInfo;
        public string price_monthCard;
        public string price_ultraCard;
        public string currency_monthCard;
        public string currency_ultraCard;
        //月卡会员身份是否持续激活
        public bool IsMonthCardUser
        {
            get
            {
                return this.isMonthCardUser;
            }
            set
            {
                this.isMonthCardUser = value;
            }
        }
        //至尊月卡会员身份否持续激活
        public bool IsUltraCardUser
        {
            get
            {
                return this.isUltraCardUser;
            }
            set
            {
                this.isUltraCardUser = value;
            }
        }
        //当前玩家的特权类型
        public PrivilegeType CurrentUserType
        {
            get
            {
                // Ultra takes precedence: a player flagged as both a month and an ultra member
                // reports UltraCard, and only a player with neither flag is Normal.
                PrivilegeType result;
                if (this.IsUltraCardUser)
                {
                    result = PrivilegeType.UltraCard;
                }
                else
                {
                    if (this.IsMonthCardUser)
                    {
                        result = PrivilegeType.MonthCard;
                    }
                    else
                    {
                        result = PrivilegeType.Normal;
                    }
                }
                return result;
            }
        }

        public MonthCardManager()
        {
            this.MonthCardDailyReawrd = new List<CommonRewardData>();
            this.UltraCardDailyReward = new List<CommonRewardData>();
            // Defaults: the display prices wrap the currency code in bracketed markup, while the
            // currency fields hold the bare code.
            this.price_monthCard = "[FFFF28FF]USD[-] 4.99";
            this.price_ultraCard = "[FFFF28FF]USD[-] 12.99";
            this.currency_monthCard = "USD";
            this.currency_ultraCard = "USD";
        }

        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            // Server replies go to OnServerMessage and login or refresh payloads go to
            // HandleLoginOrRefreshEvent; a second call would attach each handler again, so each
            // reply would be handled twice.
            MonoSingleton<ServerManager>.Instance.OnServerMessageEvent += new ServerManager.OnServerMessageDelegate(this.OnServerMessage);
            Singleton<AccountManager>.Instance.ServerDataEvent += new AccountManager.ServerDataEventHandler(this.HandleLoginOrRefreshEvent);
        }
        [SingletonData("NewHeroData")]
        public override void InitNewHeroData()
        {
            // A new hero starts with neither membership; the claimed-today flags and purchase
            // counts are left unchanged.
            this.IsMonthCardUser = false;
            this.IsUltraCardUser = false;
        }
        [SingletonData("Init")]
        public override void InitLocalData()
        {
            //月卡
            this.MonthCardPurchaseInfo = new CardPurchaseInfo();
            this.MonthCardPurchaseInfo.ProductID = "MONTHCARD";
            this.MonthCardPurchaseInfo.Price = 30f;
            this.MonthCardPurchaseInfo.RewardDiamond = 300;
            this.MonthCardPurchaseInfo.PurchaseType = "MonthCard";
            this.MonthCardPurchaseInfo.ProductName = LocalizationHelper.FormatString("LOCAL_TEXT_CS_79");
            this.MonthCardPurchaseInfo.ProductDescribe = LocalizationHelper.FormatString("LOCAL_TEXT_CS_353");
            // When invoked it only broadcasts the entry on the Data channel under
            // purchaseMonthCard, so any granting is left to listeners of that event.
            this.MonthCardPurchaseInfo.PurchaseSuccessCallBack = delegate
            {
                MessageManager.Instance.CastEvent("Data", null, this.MonthCardPurchaseInfo, "purchaseMonthCard");
            };

            //至尊月卡
            this.UltraCardPurchaseInfo = new CardPurchaseInfo();
            this.UltraCardPurchaseInfo.ProductID = "ULTRACARD";
            this.UltraCardPurchaseInfo.Price = 88f;
            this.UltraCardPurchaseInfo.RewardDiamond = 880;
            this.UltraCardPurchaseInfo.PurchaseType = "UltraCard";
            this.UltraCardPurchaseInfo.ProductName = LocalizationHelper.FormatString("LOCAL_TEXT_CS_355");
            this.UltraCardPurchaseInfo.ProductDescribe = LocalizationHelper.FormatString("LOCAL_TEXT_CS_356");
            this.UltraCardPurchaseInfo.PurchaseSuccessCallBack = delegate
            {
                MessageManager.Instance.CastEvent("Data", null, this.UltraCardPurchaseInfo, "purchaseUltraCard");
            };

            // Both lists are appended to, not replaced, so a second run of this method would
            // double every daily reward.
            this.MonthCardDailyReawrd.Add(new CommonRewardData(CommonRewardType.Diamond, 100));
            this.MonthCardDailyReawrd.Add(new CommonRewardData(CommonRewardType.Honour, 500));

            this.UltraCardDailyReward.Add(new CommonRewardData(CommonRewardType.Diamond, 100));
            this.UltraCardDailyReward.Add(new CommonRewardData(CommonRewardType.Honour, 500));
            this.UltraCardDailyReward.Add(new CommonRewardData(CommonRewardType.Melten, 2000));
            // The item table must already be loaded and hold key 1 when this runs.
            ItemInfo itemInfo = ItemManager.Instance.AllItemDic[1];
            this.UltraCardDailyReward.Add(new CommonRewardData(CommonRewardType.Item, itemInfo, 1));
            //填充商店数据
            SDKPayMentManager.Instance.AllPurchaseList.Add(this.MonthCardPurchaseInfo.ProductID, this.MonthCardPurchaseInfo);
            SDKPayMentManager.Instance.AllPurchaseList.Add(this.UltraCardPurchaseInfo.ProductID, this.UltraCardPurchaseInfo);
        }

        /// <summary>
        /// 处理登陆&&刷新请求的特权数据
        /// </summary>
        /// <param name="data"></param>
        public void HandleLoginOrRefreshEvent(LitJson.JsonData data)
        {
            // Every key read from userCardInfo without a Contains check must be present, or
            // LitJson's indexer throws. Values are converted to text and parsed, and bool.Parse
            // accepts the "True" or "False" text a JSON boolean gives.
            LitJson.JsonData newData = data["userCardInfo"];
            this.IsMonthCardUser = bool.Parse(newData["isMonthCardUser"].ToString());
            this.IsUltraCardUser = bool.Parse(newData["isUltraCardUser"].ToString());
            this.HasTodayMonthCardGet = bool.Parse(newData["hasTodayMonthCardGet"].ToString());
            this.HasTodayUltraCardGet = bool.Parse(newData["hasTodayUltraCardGet"].ToString());
            // These counts land on the entries built by InitLocalData, so that method must have
            // run first or these lines throw.
            this.MonthCardPurchaseInfo.PurchaseTimes = int.Parse(newData["monthCardPurchaseTime"].ToString());
            this.UltraCardPurchaseInfo.PurchaseTimes = int.Parse(newData["ultraCardPurchaseTime"].ToString());
            // isCardOpen is read from the top level of the payload, not from userCardInfo. When it
            // is present, only an iPhone build uses its value and every other platform forces the
            // card open; when it is absent, the flag is left as it was.
            if (((System.Collections.IDictionary)data).Contains("isCardOpen"))
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    this.IsCardOpen = bool.Parse(data["isCardOpen"].ToString());
                }
                else
                {
                    this.IsCardOpen = true;
                }
            }
            // An empty end date keeps the previous one; otherwise the text is parsed using the
            // current culture's date rules.
            var endStr = newData["monthCardEndDate"].ToString();
            if (!String.IsNullOrEmpty(endStr))
                this.MonthCardEndDate = DateTime.Parse(endStr);

            // This comes after the claimed-today flags are parsed, so a refresh request overrides
            // them; the explicit cast needs the value to be a JSON boolean, not a string.
            if (((System.Collections.IDictionary)data).Contains("needRefreshCommonData"))
            {
                var needReset = (bool)data["needRefreshCommonData"];
                if (needReset)
                {
                    this.HasTodayMonthCardGet = false;
                    this.HasTodayUltraCardGet = false;
                }
            }
        }

        /// <summary>
        /// 购买月卡
        /// </summary>
        public void StartPurchaseMonthCard()
        {
            Singleton<SDKPayMentManager>.Instance.StartPurchase(this.MonthCardPurchaseInfo);
        }
        /// <summary>
        /// 领取月卡日常奖励
        /// </summary>
        public void StartGetTodayMonthCard()
        {
            // Only the hero's UUID is sent; the reply comes back later as a receiveMonthCard
            // server message and is handled by GetTodayMonthCardReward.
            JsonData jsonData = new JsonData();
            jsonData["HeroUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("receiveMonthCard", jsonData, "receiveMonthCard");
        }
        /// <summary>
        /// 领取至尊月卡日常奖励
        /// </summary>
        public void StartGetTodayUltraCard()
        {
            JsonData jsonData = new JsonData();
            jsonData["HeroUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("receiveUltraCard", jsonData, "receiveUltraCard");
        }
        /// <summary>
        /// 领取月卡日常奖励
        /// </summary>
        public void GetTodayMonthCardReward(LitJson.JsonData data)
        {
            // The server decides whether the claim counts, but what is granted, logged and shown
            // is the locally held daily list, not anything in the reply. On failure the reply must
            // carry an error text, which is shown as a short message.
            bool isSuccess = bool.Parse(data["isSuccess"].ToString());
            if (isSuccess)
            {
                RewardHelper.GetReward(this.MonthCardDailyReawrd, RewardSourceType.Card);
                RewardHelper.RewardFigureOut(this.MonthCardDailyReawrd, IxviVexDataLog.ChangeType.MonthCardReward);
                this.HasTodayMonthCardGet = true;
                RewardHelper.ShowCommonRewardPopup(this.MonthCardDailyReawrd, 0f, 0f);
                Singleton<MessageManager>.Instance.CastEvent("Data", "getMonthCard");
            }
            else
            {
                MessageHelper.ShowShortMessage(new string[]
                {
                    data["error"].ToString()
                });
            }
        }
        /// <summary>
        /// 领取至尊月卡日常奖励
        /// </summary>
        public void GetTodayUltraCardReward(LitJson.JsonData data)
        {
            // Mirrors the month-card handler with the ultra list, log type and event name; the
            // ultra list also includes the item looked up in InitLocalData.
            bool isSuccess = bool.Parse(data["isSuccess"].ToString());
            if (isSuccess)
            {
                RewardHelper.GetReward(this.UltraCardDailyReward, RewardSourceType.Card);
                RewardHelper.RewardFigureOut(this.UltraCardDailyReward, IxviVexDataLog.ChangeType.UltraCardReward);
                this.HasTodayUltraCardGet = true;
                RewardHelper.ShowCommonRewardPopup(this.UltraCardDailyReward, 0f, 0f);
                Singleton<MessageManager>.Instance.CastEvent("Data", "getUltraCard");
            }
            else
            {
                MessageHelper.ShowShortMessage(new string[]
                {
                    data["error"].ToString()
                });
            }

        }
        /// <summary>
        /// 购买至尊月卡
        /// </summary>
        public void StartPurchaseUltraCard()
        {
            Singleton<SDKPayMentManager>.Instance.StartPurchase(this.UltraCardPurchaseInfo);
        }
        /// <summary>
        /// 处理服务器推送事件
        /// </summary>
        /// <param name="eventName"></param>
        /// <param name="data"></param>
        private void OnServerMessage(string eventName, LitJson.JsonData data)
        {
            // Two independent checks: any other event name is ignored by this handler.
            if (eventName == "receiveMonthCard")
            {
                this.GetTodayMonthCardReward(data);
            }
            if (eventName == "receiveUltraCard")
            {
                this.GetTodayUltraCardReward(data);
            }
        }
    }
}
