using System;
using System.Collections.Generic;
using BestHTTP;
using LitJson;
using UnityEngine;

namespace IxdeZo.Data
{
    /// <summary>
    /// The game server districts: the list the player chooses from and the chosen one.
    /// </summary>
    public static class DistrictManager
    {
        public static List<DistrictInfo> DistrictList = new List<DistrictInfo>();

        public static DistrictInfo CurDistrict;

        /// <summary>
        /// True while this version of the game is in a store's review; it then plays on the review
        /// server.
        /// </summary>
        public static bool IsInReview;

        /// <summary>
        /// Asks the main server for the districts; the first one becomes the current district.
        /// </summary>
        public static void LoadDistrictList(Action onLoaded)
        {
            var request = new HTTPRequest(new Uri(ServerManager.MainServerUri + "district/district-list"));
            request.Send();
            request.Callback = delegate (HTTPRequest originalRequest, HTTPResponse response)
            {
                if (response == null || !response.IsSuccess)
                {
                    Debug.LogError("no district list");
                    return;
                }
                JsonData data = JsonMapper.ToObject(response.DataAsText);
                IsInReview = (bool)data["isInReview"];
                DistrictList.Clear();
                for (int i = 0; i < data["list"].Count; i++)
                {
                    JsonData district = data["list"][i];
                    DistrictList.Add(new DistrictInfo
                    {
                        DisId = (int)district["DisId"],
                        DisName = district["DisName"].ToString(),
                        DisUrl = district["DisUrl"].ToString()
                    });
                }
                CurDistrict = DistrictList[0];
                onLoaded();
            };
        }
    }
}
