/*
 * Sends game analytics events to the server: progress steps go out as a direct HTTP form POST,
 * while level-ups and privilege gifts go as JSON messages through ServerManager keyed by the
 * current hero's UUID.
 */
using BestHTTP;
using LitJson;

namespace IxdeZo
{
	public class TWLogManager
	{
		public static void LogProgress(TWLogProgress step)
		{
			// The enum value is sent as its decimal integer, e.g. a step whose value is 3 is
			// posted as "3".
			int stepId = (int)step;

			var request = new HTTPRequest(new System.Uri(ServerManager.MainServerUri + "log/log-game-progress"));
			request.MethodType = HTTPMethods.Post;
			request.Timeout = new System.TimeSpan(0, 0, 8);
			request.ConnectTimeout = new System.TimeSpan(0, 0, 8);
			request.AddField("deviceId",UnityEngine.SystemInfo.deviceUniqueIdentifier);
			request.AddField("step", stepId.ToString());
			// No callback is attached, so a failed post or one that hits either 8-second timeout
			// goes unreported.
			request.Send();
		}

		public static void LogTWLevelUp(int from, int to)
		{
			var d = new LitJson.JsonData();
			d["uuid"] = User.Me.CurHero.HeroUUID;
			d["from"] = from;
			d["to"] = to;
			ServerManager.Instance.Send("logLevelUp", d);
		}

		public static void LogPrivilegeGift(int needVipLevel, int price)
		{
			var d = new LitJson.JsonData();
			d["uuid"] = User.Me.CurHero.HeroUUID;
			d["districtId"] = IxdeZo.Data.DistrictManager.CurDistrict.DisId;
			d["needVipLevel"] = needVipLevel;
			d["price"] = price;
			ServerManager.Instance.Send("logPrivilegeGift", d);
		}
	}
}
