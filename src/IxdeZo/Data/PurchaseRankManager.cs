/*
 * Keeps two purchase leaderboards, one for total purchases and one for single purchases. Each has
 * a ranked list, the player's own rank and value, and reward tiers taken from activity data.
 * GetTotalPurchaseRank and GetOnePurchaseRank send a request at most once per 10 seconds. The
 * reply comes back through OnServerMessage and is parsed into the list, then a RefreshActivityData
 * event tells listeners to redraw. Within the 10 seconds the same event is raised at once, so
 * listeners reuse the cached lists.
 */
using LitJson;
using System;
using System.Collections.Generic;

namespace IxdeZo.Data
{
	public class PurchaseRankManager : Singleton<PurchaseRankManager>
	{
		private DateTime _lastTotalPurchaseRefreshTime;

		public List<BaseRankInfo> TotalPurchaseRank = new List<BaseRankInfo>();

		public int MyTotalPurchaseRank;

		public float MyTotalPurchaseNum;

		public List<RankRewardInfo> TotalPurchaseRankRewardInfo = new List<RankRewardInfo>();

		public int MyOnePurchaseRank;

		public float MyOnePurchaseNum;

		public List<BaseRankInfo> OnePurchaseRank = new List<BaseRankInfo>();

		private DateTime _lastOnePurchaseRefreshTime;

		public List<RankRewardInfo> OnePurchaseRankRewardInfo = new List<RankRewardInfo>();

		/// <summary>
		/// Rebuilds both reward-tier lists from rankRewards: onePurchase feeds the single-purchase
		/// tiers and allPurchase the total ones.
		/// </summary>
		public void HandleServerActivityData(JsonData data)
		{
			JsonData jsonData = data["rankRewards"];
			List<RankRewardData> dataList = JsonHelper.JsonToClasses<RankRewardData>(jsonData["onePurchase"].ToJson());
			List<RankRewardData> dataList2 = JsonHelper.JsonToClasses<RankRewardData>(jsonData["allPurchase"].ToJson());
			OnePurchaseRankRewardInfo.Clear();
			TotalPurchaseRankRewardInfo.Clear();
			dataList.ForEach(delegate(RankRewardData t)
			{
				OnePurchaseRankRewardInfo.Add(new RankRewardInfo(t));
			});
			dataList2.ForEach(delegate(RankRewardData t)
			{
				TotalPurchaseRankRewardInfo.Add(new RankRewardInfo(t));
			});
		}

		[SingletonData("InitEventListener")]
		public override void InitEventListener()
		{
			MonoSingleton<ServerManager>.Instance.OnServerMessageEvent += OnServerMessage;
		}

		/// <summary>
		/// Reply keys match the third argument passed to Send in the request methods.
		/// </summary>
		public void OnServerMessage(string key, JsonData json)
		{
			if (key == "getTotalPurchaseRank")
			{
				HandleTotalPurchaseRank(json);
			}
			if (key == "getOnePurchaseRank")
			{
				HandleOnePurchaseRank(json);
			}
		}

		public void GetTotalPurchaseRank()
		{
			// An unset refresh time is DateTime.MinValue, before 1900, so the first call always
			// sends. A call 4 seconds after the last stamped reply only re-raises the event.
			if (_lastTotalPurchaseRefreshTime < new DateTime(1900, 1, 1) || (MonoSingleton<ServerManager>.Instance.CurrentServerTime - _lastTotalPurchaseRefreshTime).TotalSeconds >= 10.0)
			{
				JsonData jsonData = new JsonData();
				jsonData["HeroUUID"] = User.Me.CurHero.HeroUUID;
				MonoSingleton<ServerManager>.Instance.Send("getTotalPurchaseRank", jsonData, "getTotalPurchaseRank");
			}
			else
			{
				Singleton<MessageManager>.Instance.CastEvent("Activity", "RefreshActivityData");
			}
		}

		private void HandleTotalPurchaseRank(JsonData data)
		{
			JsonData jsonData = data["Rank"];
			MyTotalPurchaseNum = float.Parse(data["Value"].ToString());
			MyTotalPurchaseRank = int.Parse(data["myRank"].ToString());
			// The throttle stamp is set only when Rank is an array, so a reply without a list
			// leaves the next request unthrottled; the player's own rank and value are still
			// updated.
			if (jsonData.GetJsonType() == JsonType.Array)
			{
				_lastTotalPurchaseRefreshTime = MonoSingleton<ServerManager>.Instance.CurrentServerTime;
				TotalPurchaseRank.Clear();
				for (int i = 0; i < jsonData.Count; i++)
				{
					string uUID = jsonData[i]["HeroUUID"].ToString();
					string name = uUID;
					// Entries without a name fall back to the hero UUID as the display name.
					if (jsonData[i].ContainsKey("Name") && jsonData[i]["Name"] != null)
					{
						name = jsonData[i]["Name"].ToString();
					}
					int curRank = int.Parse(jsonData[i]["CurrentRank"].ToString());
					int purchase = int.Parse(jsonData[i]["PurchaseValue"].ToString());
					BaseRankInfo item = new BaseRankInfo(uUID, name, curRank, purchase);
					TotalPurchaseRank.Add(item);
				}
				Singleton<MessageManager>.Instance.CastEvent("Activity", "RefreshActivityData");
			}
		}

		public void GetOnePurchaseRank()
		{
			if (_lastOnePurchaseRefreshTime < new DateTime(1900, 1, 1) || (MonoSingleton<ServerManager>.Instance.CurrentServerTime - _lastOnePurchaseRefreshTime).TotalSeconds >= 10.0)
			{
				JsonData jsonData = new JsonData();
				jsonData["HeroUUID"] = User.Me.CurHero.HeroUUID;
				MonoSingleton<ServerManager>.Instance.Send("getOnePurchaseRank", jsonData, "getOnePurchaseRank");
			}
			else
			{
				Singleton<MessageManager>.Instance.CastEvent("Activity", "RefreshActivityData");
			}
		}

		private void HandleOnePurchaseRank(JsonData data)
		{
			JsonData jsonData = data["Rank"];
			MyOnePurchaseNum = float.Parse(data["Value"].ToString());
			MyOnePurchaseRank = int.Parse(data["myRank"].ToString());
			// Unlike the total list, this stamps the throttle time before the array check, and
			// every entry must carry Name.
			_lastOnePurchaseRefreshTime = MonoSingleton<ServerManager>.Instance.CurrentServerTime;
			if (jsonData.GetJsonType() == JsonType.Array)
			{
				OnePurchaseRank.Clear();
				for (int i = 0; i < jsonData.Count; i++)
				{
					string uUID = jsonData[i]["HeroUUID"].ToString();
					string name = jsonData[i]["Name"].ToString();
					int curRank = int.Parse(jsonData[i]["CurrentRank"].ToString());
					int purchase = int.Parse(jsonData[i]["PurchaseValue"].ToString());
					BaseRankInfo item = new BaseRankInfo(uUID, name, curRank, purchase);
					OnePurchaseRank.Add(item);
				}
				Singleton<MessageManager>.Instance.CastEvent("Activity", "RefreshActivityData");
			}
		}
	}
}
