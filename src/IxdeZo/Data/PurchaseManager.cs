/*
 * Keeps a table of purchasable products keyed by product ID. The table is filled from local
 * configuration at init and shares its objects with SDKPayMentManager.AllPurchaseList. Server
 * account data and store price data later update it. InitLocalData must run before either arrives,
 * since both only touch products already in ProductDic. LoadPurchaseServerData sets the recharge
 * total and refreshes per-product purchase data. RefreshStorePrice turns store SKU IDs into
 * product IDs and writes currency and price into the matching product, or into MonthCardManager
 * for the two card entries.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LitJson;
using XLua;
using CodeStage.AntiCheat.ObscuredTypes;
using IxdeZo.Lua;

namespace IxdeZo.Data
{

    [Hotfix]
    [LuaCallCSharp]
    public class PurchaseManager : Singleton<PurchaseManager>
    {
        public delegate void PurchaseCallBackHandler();

        /// <summary>
        /// Keyed by ProductID; entries are only created in InitLocalData, and later updates naming
        /// an unknown ID are skipped.
        /// </summary>
        public Dictionary<string,PurchaseInfo> ProductDic = new Dictionary<string, PurchaseInfo>();

        //总的充值额度
        public ObscuredFloat PurchaseValue
        {
            get;
            private set;
        }

        #region 数据初始化

        [SingletonData("Init")]
        public override void InitLocalData()
        {
            // Dictionary.Add throws on a duplicate key, so ProductIDs in the local list must be
            // unique, and a second InitLocalData call on the same instance would throw.
            MonoSingleton<LocalData>.Instance.PurchaseDiamondList.ForEach(item =>
            {
                ProductDic.Add(item.ProductID, new PurchaseInfo(item));
            });

            foreach (var item in ProductDic.Values)
            {
                // The same instances go into the payment manager's list, so later refreshes made
                // through ProductDic are seen there as well; a duplicate key there would also
                // throw.
                Singleton<SDKPayMentManager>.Instance.AllPurchaseList.Add(item.ProductID, item);
            }

            SYMERIABrige.RefreshStore();
        }

        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            //监听请求账号数据通知
            Singleton<AccountManager>.Instance.ServerDataEvent += HandleLoginOrRefreshEvent;
        }

        //账号数据数据请求返回
        public void HandleLoginOrRefreshEvent(JsonData data)
        {
            LoadPurchaseServerData(data);
        }

        #endregion

        #region 数据本身

        public void SetPurchaseValue(float value)
        {
            PurchaseValue = value;
        }
        
        //加载充值服务器数据(设置充值额度 && 设置充值档次数据)
        public void LoadPurchaseServerData(JsonData data)
        {
            // JsonData is cast to IDictionary to test for the key; when it is absent the previous
            // total is kept, and float.Parse throws on a non-numeric value.
            if (((IDictionary)data).Contains("purchaseValue"))
            {
                PurchaseValue = float.Parse(data["purchaseValue"].ToString());
            }

            if (((IDictionary)data).Contains("purchaseData"))
            {
                Debug.LogError(data["purchaseData"].ToString());
                // purchaseData holds a JSON string that is parsed a second time into an array;
                // entries whose ProductID is not in ProductDic are ignored.
                JsonData datas = JsonMapper.ToObject(data["purchaseData"].ToString());
                for (int i = 0; i < datas.Count; i++)
                {
                    if (ProductDic.ContainsKey(datas[i]["ProductID"].ToString()))
                    {
                        ProductDic[datas[i]["ProductID"].ToString()].RefreshPurchaseData(datas[i]);
                    }
                }
            }
        }
        

        public void RefreshStorePrice(string data)
        {
            // Expects an array of objects with ProductID, Currency and Price, where ProductID is a
            // store SKU translated by GetProductID rather than a ProductDic key.
            List<JsonData> datas = JsonHelper.JsonToClasses<JsonData>(data);
            foreach (var item in datas)
            {
                string productID = item.GetString("ProductID");
                string currency = item.GetString("Currency");
                string price = item.GetString("Price");
                string index = GetProductID(productID);
                // An SKU GetProductID does not know yields an empty string, which matches no
                // branch, so that entry is dropped without error.
                if (ProductDic.ContainsKey(index))
                {
                    ProductDic[index].SetStoreInfo(currency,price);
                }
                else if (index.Equals("MONTHCARD"))
                {
                    Singleton<MonthCardManager>.Instance.price_monthCard = price;
                    Singleton<MonthCardManager>.Instance.currency_monthCard = currency;
                }
                else if (index.Equals("ULTRACARD"))
                {
                    Singleton<MonthCardManager>.Instance.price_ultraCard = price;
                    Singleton<MonthCardManager>.Instance.currency_ultraCard = currency;
                }
            }
        }

        /// <summary>
        /// Fixed switch from SKU strings to product identifiers or the MONTHCARD and ULTRACARD
        /// markers; any other input returns string.Empty.
        /// </summary>
        public string GetProductID(string skuID)
        {
            string productID = string.Empty;
            switch (skuID)
            {
                case "2678":
                    productID = "com.baozoudungeons.cn.do60";
                    break;
                case "2679":
                    productID = "com.baozoudungeons.cn.do300";
                    break;
                case "2680":
                    productID = "com.baozoudungeons.cn.680";
                    break;
                case "2681":
                    productID = "com.baozoudungeons.cn.do1980";
                    break;
                case "2682":
                    productID = "com.baozoudungeons.cn.do3280";
                    break;
                case "2683":
                    productID = "com.baozoudungeons.cn.do6480";
                    break;
                case "2684":
                    productID = "MONTHCARD";
                    break;
                case "2685":
                    productID = "ULTRACARD";
                    break;
            }

            return productID;
        }

        #endregion
    }
}
