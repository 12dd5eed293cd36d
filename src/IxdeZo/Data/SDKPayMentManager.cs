/*
 * Drives payments between the game, a native SDK bridge and the game server. StartPurchase builds
 * a local order ID and saves it with the product ID under the current hero's key. It then reports
 * the request and hands the payment to MMSDKBrige. The SDK reply reaches GetMsgFromSDK, which asks
 * the server to "buy" when it has no isSuccess flag. The server's "buy" message, routed through
 * OnServerMessage to HandleCardPurchase, refreshes card and recharge data and receives the reward
 * mail. EventHandler listens on the "Data" message type, where the purchase and compensation mail
 * keys mark cards, report the charge and, for purchases, clear the saved order.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LitJson;
using XLua;

namespace IxdeZo.Data
{
    #region 支付基础配置数据

    /// <summary>
    /// Plain carrier of the values SendMsgToSDK passes to the SDK bridge.
    /// </summary>
    public class SDKPaymentInfo
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        public string OrderID;

        /// <summary>
        /// 商品ID
        /// </summary>
        public string ProductID;

        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProductName;

        /// <summary>
        /// 商品描述
        /// </summary>
        public string ProductDescribe;

        /// <summary>
        /// 商品价格
        /// </summary>
        public float Price;
    }

    #endregion

    [Hotfix]
    [LuaCallCSharp]
    public class SDKPayMentManager : Singleton<SDKPayMentManager>
    {
        //是否开启支付
        public bool IsPurchaseOpen = true;
        /// <summary>
        /// Order and product of the payment in progress; SaveTempPurchaseData writes them to
        /// PlayerPrefsX and LoadTempPurchaseData reads them back, so they outlast a restart.
        /// </summary>
        private string currentOrderId;
        private string currentProductId;
        /// <summary>
        /// Filled by PurchaseManager.InitLocalData with the same objects it keeps, keyed by product
        /// ID.
        /// </summary>
        public Dictionary<string, PurchaseBaseInfo> AllPurchaseList = new Dictionary<string, PurchaseBaseInfo>();

        public bool HavePurchase
        {
            get
            {
                // True once the recharge total held by PurchaseManager is above zero.
                return PurchaseManager.Instance.PurchaseValue > 0;
            }
        }

        public float AccountTotalMoney
        {
            get
            {
                return PurchaseManager.Instance.PurchaseValue;
            }
        }

        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            MonoSingleton<ServerManager>.Instance.OnServerMessageEvent += OnServerMessage;

            // Subscribes EventHandler to the "Data" message type, the same type this class later
            // casts purchaseDiamond events on.
            Register("Data");
        }

        /// <summary>
        /// 注册邮箱事件
        /// </summary>
        public void Register(string type)
        {
            Singleton<MessageManager>.Instance.AddListener(new MessageDelegate(EventHandler), type);
        }

        #region 老代码

        /// <summary>
        /// 废弃
        /// </summary>
        public void Obsolete()
        {
              
        }

        #endregion

        /// <summary>
        /// Maps a gem count to a price; any count not listed gives 0, e.g. 640 gives 9.99 while 100
        /// gives 0.
        /// </summary>
        private float GetPriceByDia(int dia)
        {
            float price = 0;
            switch (dia)
            {
                case 60:
                    price = 0.99f;
                    break;
                case 310:
                    price = 4.99f;
                    break;
                case 640:
                    price = 9.99f;
                    break;
                case 2000:
                    price = 29.99f;
                    break;
                case 3450:
                    price = 49.99f;
                    break;
                case 7200:
                    price = 99.99f;
                    break;
                    
            }

            return price;
        }
   

        public void EventHandler(string key, Hashtable hash)
        {
            // The mail name chooses the case: the two card pack names mark that card as bought
            // with a fixed value, and any other name must be "<number> Gem Pack", e.g. "640 Gem
            // Pack" gives 640 gems and 9.99; int.Parse throws if the rest is not a number.
            if (key.Equals("ReceivePurchaseMail"))
            {
                var value = 0f;
                var currentDia = 0;

                string mailName = hash["newValue"].ToString();
                if (mailName == "Month Card Pack")
                {
                    Singleton<MonthCardManager>.Instance.MonthCardPurchaseInfo.PurchaseSuccess();
                    value = 4.99f;
                }
                else if(mailName == "VIP Pass Pack")
                {
                    Singleton<MonthCardManager>.Instance.UltraCardPurchaseInfo.PurchaseSuccess();
                    value = 12.99f;
                }
                else
                {
                    string dia = mailName.Replace(" Gem Pack", string.Empty);
                    currentDia = int.Parse(dia);
                    value = GetPriceByDia(currentDia);
                    // Only gem packs cast purchaseDiamond in this branch; card packs just report
                    // the charge.
                    Singleton<MessageManager>.Instance.CastEvent("Data", null, value, "purchaseDiamond");
                }

                // SumUpData reports success for currentOrderId, so it has to run before the order
                // is cleared below.
                SumUpData();

                IxviVexDataLog.LogRecharge(string.Empty, 0, value, currentDia, DateTime.Now, string.Empty, currentOrderId, string.Empty);

                // Saving an empty order makes HandleMailDealMails return early until a new
                // purchase starts.
                currentOrderId = string.Empty;
                currentProductId = string.Empty;
                SaveTempPurchaseData(currentOrderId, currentProductId);
            }

            // Compensation mail marks cards and reports the charge like a purchase but leaves the
            // saved order untouched, and casts purchaseDiamond for every mail, with value 0 for
            // card packs.
            if (key.Equals("ReceiveCompensateMail"))
            {
                var value = 0f;
                var currentDia = 0;

                string mailName = hash["newValue"].ToString();
                if (mailName == "Month Card Pack")
                {
                    Singleton<MonthCardManager>.Instance.MonthCardPurchaseInfo.PurchaseSuccess();
                }
                else if (mailName == "VIP Pass Pack")
                {
                    Singleton<MonthCardManager>.Instance.UltraCardPurchaseInfo.PurchaseSuccess();
                }
                else
                {
                    string dia = mailName.Replace(" Gem Pack", string.Empty);
                    currentDia = int.Parse(dia);
                    value = GetPriceByDia(currentDia);
                }

                SumUpData();

                Singleton<MessageManager>.Instance.CastEvent("Data", null, value, "purchaseDiamond");
            }
        }

        //发起支付请求
        public void StartPurchase(PurchaseBaseInfo purchase)
        {
            currentOrderId = string.Empty;

            SDKPaymentInfo paymentInfo = new SDKPaymentInfo();

            string tempOrderId = string.Empty;
            // The order ID joins server time as yyyyMMddHHmmss, the hero UUID, the ProductID text
            // after its last dot and the purchase count padded to four digits, so "a.b.do300"
            // bought with count 7 ends in "do3000007"; an ID with no dot is used whole, since
            // LastIndexOf returns -1.
            tempOrderId += MonoSingleton<ServerManager>.Instance.CurrentServerTime.ToString("yyyyMMddHHmmss");
            tempOrderId += User.Me.CurHero.HeroUUID;
            tempOrderId += purchase.ProductID.Substring(purchase.ProductID.LastIndexOf(".") + 1, purchase.ProductID.Length - 1 - purchase.ProductID.LastIndexOf("."));
            tempOrderId += purchase.PurchaseTimes.ToString("0000");

            paymentInfo.ProductID = purchase.ProductID;
            paymentInfo.OrderID = tempOrderId;

            paymentInfo.ProductName = purchase.ProductName;
            paymentInfo.ProductDescribe = purchase.ProductDescribe;
            paymentInfo.Price = (float)purchase.Price;

            currentOrderId = tempOrderId;
            currentProductId = purchase.ProductID;
            // Saved before the SDK call so the pending order is still known if the app closes
            // during payment.
            SaveTempPurchaseData(currentOrderId, currentProductId);

            DataAnalysisManager.SharedInstance.OnChargeRequest(tempOrderId, purchase.ProductID, (float)purchase.Price, "CNY", (int)purchase.RewardDiamond, "AndroidSDK");

            SendMsgToSDK(paymentInfo);
        }

        public void SendMsgToSDK(SDKPaymentInfo payment)
        {
            MonoSingleton<MMSDKBrige>.Instance.Purchase(payment.ProductID, payment.OrderID, payment.ProductName, payment.ProductDescribe, payment.Price);
            IxviVexBrige.OnEnterChargePage(payment.ProductName);
        }

        public void GetMsgFromSDK(string json)
        {
            // A reply with isSuccess false shows its "des" text, while true does nothing; a reply
            // without isSuccess counts as a finished payment and must carry ProductID.
            JsonData temp = JsonMapper.ToObject(json);
            IDictionary data = temp;

            if (data.Contains("isSuccess"))
            {
                bool isSuccess = bool.Parse(data["isSuccess"].ToString());
                if (!isSuccess)
                {
                    MessageHelper.ShowShortMessage(data["des"].ToString());
                }
            }
            else
            {
                GoPurchaseCallBack(data["ProductID"].ToString());
            }
        }

        //回调请求购买
        public void GoPurchaseCallBack(string productId)
        {
            // The server answers with a "buy" message, which OnServerMessage sends on to
            // HandleCardPurchase.
            JsonData data = new JsonData();
            data["HeroUUID"] = User.Me.CurHero.HeroUUID;
            data["ProductId"] = productId;

            MonoSingleton<ServerManager>.Instance.Send("buy", data, "buy");
        }

        //处理充值回调
        public void HandleCardPurchase(JsonData data)
        {
            string productId = data["productId"].ToString();

            // Card state and the recharge total are refreshed from this same payload before the
            // reward mail is built.
            Singleton<MonthCardManager>.Instance.HandleLoginOrRefreshEvent(data);

            //充值总额
            Singleton<PurchaseManager>.Instance.LoadPurchaseServerData(data);

            float purChaseValue = float.Parse(data["purchaseValue"].ToString());
            int mailid = int.Parse(data["mailId"].ToString());
            int diamond = int.Parse(data["diamond"].ToString());
            string localOrderId = data["localOrderId"].ToString();
            string sdkOrderId = data["sdkOrderId"].ToString();
            string amount = data["amount"].ToString();

            //发送邮件
            List<CommonRewardData> mailrewards = new List<CommonRewardData>();
            // One diamond reward of the server-given amount, tagged Purchase so
            // HandleMailDealMails can find the mail if it stays unreceived.
            mailrewards.Add(new CommonRewardData(CommonRewardType.Diamond, diamond));

            MailData mail = new MailData();
            mail.MailID = mailid.ToString();
            mail.RewardInMailList = mailrewards;
            mail.mailTag = MailTag.Purchase;

            // Set from the server's product before the mail is received, so handlers of the
            // receipt see this product as current.
            currentProductId = productId;
            Singleton<MailBoxManager>.Instance.TryReceiveAMail(mail);

            //第一次充值
            bool firstTimePurchase = Singleton<PurchaseManager>.Instance.PurchaseValue == 0;
            // Writes the total read from purchaseValue, the same key LoadPurchaseServerData has
            // already applied.
            Singleton<PurchaseManager>.Instance.SetPurchaseValue(purChaseValue);

            IdPlaySDKBrige.OnPurchase(amount);
        }

        public void SumUpData()
        {
            DataAnalysisManager.SharedInstance.OnChargeSuccess(currentOrderId);
        }

        public void HandleMailDealMails()
        {
            // Restores the pending order; with none saved it returns, otherwise it tries to
            // receive every unreceived Purchase-tagged mail.
            LoadTempPurchaseData();

            if (string.IsNullOrEmpty(currentOrderId) || string.IsNullOrEmpty(currentProductId))
            {
                return;
            }

            List<MailData> tempMailData = Singleton<MailBoxManager>.Instance.CurrentMailDataList.FindAll(t => t.mailTag == MailTag.Purchase && !t.IsReceived);

            for (int i = 0; i < tempMailData.Count; i++)
            {
                Singleton<MailBoxManager>.Instance.TryReceiveAMail(tempMailData[i]);
            }
        }

        public void SaveTempPurchaseData(string tempOrderId, string tempProductId)
        {
            // Keys are prefixed with the hero's BaseKey, so each hero keeps its own pending order;
            // the values written come from the currentOrderId and currentProductId fields.
            PlayerPrefsX.SetString(User.Me.CurHero.BaseKey + "_CurrentOrderId", currentOrderId);
            PlayerPrefsX.SetString(User.Me.CurHero.BaseKey + "_CurrentProductId", currentProductId);
        }

        public void LoadTempPurchaseData()
        {
            currentOrderId = PlayerPrefsX.GetString(User.Me.CurHero.BaseKey + "_CurrentOrderId", string.Empty);
            currentProductId = PlayerPrefsX.GetString(User.Me.CurHero.BaseKey + "_CurrentProductId", string.Empty);
        }

        void OnServerMessage(string eventName, JsonData data)
        {
            // Only the "buy" event is handled; all other server messages are ignored here.
            if (eventName == "buy")
            {
                HandleCardPurchase(data);
            }
        }
    }
}
