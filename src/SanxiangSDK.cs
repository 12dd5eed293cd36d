/*
 * Bridge for the Sanxiang SDK. Static calls reach Java only on Android with Sanxiang selected.
 * LoginResult splits the SDK's reply and posts it to the main server's Sanxiang verify endpoint,
 * and only a successful reply stores the session, the user id and the user name and marks the
 * login complete; any failure opens a popup that quits the app. The logout and exit callbacks
 * match those of the other SDK bridges.
 */
using UnityEngine;
using System.Collections;

public class SanxiangSDK : MonoBehaviour
{
    private static void innerCall(string strFunction, System.Object[] inParams)
    {
        if (Application.platform == RuntimePlatform.Android && MonoSingleton<MMSDKBrige>.Instance.AndroidSdkType == MMSDKBrige.AndroidSDKType.Sanxiang)
        {
            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject obj_JavaActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    obj_JavaActivity.Call(strFunction, inParams);
                }
            }
        }
    }

    public static void Login()
    {
        Debug.LogError("Start to Login");
        System.Collections.ArrayList arrParams = new System.Collections.ArrayList();
        innerCall("Login", arrParams.ToArray());
    }

    public static void Pay(string strParams)
    {
        Debug.LogError("Start to Pay");
        System.Collections.ArrayList arrParams = new System.Collections.ArrayList();
        arrParams.Add(strParams);
        innerCall("Pay", arrParams.ToArray());
    }

    /// <summary>
    /// Passes the same seven-argument role layout as the SYMERIA bridge, with level and dataType as
    /// ints.
    /// </summary>
    public static void SetRole(string roleId,string roleName,string serverId,int level,int dataType,string roleCTime,string roleLevelMTime)
    {
        System.Collections.ArrayList arrParams = new System.Collections.ArrayList();
        arrParams.Add(roleId);
        arrParams.Add(roleName);
        arrParams.Add(serverId); 
        arrParams.Add(level); 
        arrParams.Add(dataType);
        arrParams.Add(roleCTime);
        arrParams.Add(roleLevelMTime);
        innerCall("SetRole", arrParams.ToArray());
    }

    public static void ExitApp()
    {
        System.Collections.ArrayList arrParams = new System.Collections.ArrayList();
        innerCall("ExitApp", arrParams.ToArray());
    }

    #region CallBack
    public void LoginResult(string result)
    {
        // The result must hold a '|' separator: "G|D" gives gameId "G" and data "D". Without a '|'
        // there is no second element and para[1] throws, and any text after a second '|' is
        // ignored.
        string[] para = result.Split(new char[]{'|'});
        string gameId = para[0];
        string data = para[1];
        Debug.LogError(result);
        MessageHelper.ShowShortMessage(IxdeZo.LocalizationHelper.FormatString("LOCAL_TEXT_CS_331"));
        BestHTTP.HTTPRequest request = null;
        request = new BestHTTP.HTTPRequest(new System.Uri(IxdeZo.ServerManager.MainServerUri + "verify/verify-sanxiangsdk-account"));
        request.MethodType = BestHTTP.HTTPMethods.Post;
        // Both timeouts are 8 seconds.
        request.Timeout = new System.TimeSpan(0,0,8);
        request.ConnectTimeout = new System.TimeSpan(0,0,8);
		request.AddField("data",data);
		request.AddField("gameID",gameId); 

		request.Send();
		request.Callback = delegate (BestHTTP.HTTPRequest originalRequest, BestHTTP.HTTPResponse response)
		{
			// A null response, a response not flagged as success, or a status other than 200 leads
			// to the quit popup.
			if(response == null || !response.IsSuccess || response. StatusCode != 200){
				System.Action action_confirm = delegate {
					Application.Quit();
				};
				FensaVel.UI.MMUIManager.Instance.OpenWindow("WarnMessagePopup",FensaVel.UI.MMUIHelper.Hash(new object[] {
					"content",IxdeZo.LocalizationHelper.FormatString("LOCAL_TEXT_CS_398"),
					"action_confirm",action_confirm
				}));
				return;
			}
			
			LitJson.JsonData json = LitJson.JsonMapper.ToObject(response.DataAsText);
			// The JSON reply must hold isSuccess and, on success, the sessionId and uId fields.
			bool isSuccess = (bool)json["isSuccess"];
			if(isSuccess){
				MMSDKBrige.SessionID = json["sessionId"].ToString();
				MMSDKBrige.Platform_User_ID = json["uId"].ToString();
				// The user name is "-4@" followed by the uId value; for example, uId 77 gives
				// "-4@77".
				MMSDKBrige.SDKUserName = "-4@"+json["uId"];
				MessageHelper.ShowShortMessage (IxdeZo.LocalizationHelper.FormatString("LOCAL_TEXT_CS_330"));
				MonoSingleton<MMSDKBrige>.Instance.StateChange(true);
			}else{
				System.Action action_confirm = delegate {
					Application.Quit();
				};
				FensaVel.UI.MMUIManager.Instance.OpenWindow("WarnMessagePopup",FensaVel.UI.MMUIHelper.Hash(new object[] {
					"content",IxdeZo.LocalizationHelper.FormatString("LOCAL_TEXT_CS_398"),
					"action_confirm",action_confirm
				}));
			}
		};
    }

    public void LogoutSuccess(string msg)
    {
        // Logout clears the user name, fades the screen for 0.3 seconds, logs out of the game
        // server and brings back the SDK login.
        MMSDKBrige.SDKUserName = string.Empty;
		UI.UIScripts.AlphaMaskTransition.Create().SimpleFadeInOut(0.3f);
        MonoSingleton<IxdeZo.GameManager>.Instance.SendLogoutRequest();
        IxdeZo.UI.LoginWindowUI.ShowSDKLogin = true;
    }

    public void ExitGameSuccess(string msg)
    {
        // The login-off log is written only when the game has started, and then the app ends play
        // and quits.
        if (IxdeZo.GameManager.IsGameStart)
        {
            IxviVexDataLog.LogLoginOff(2, 0);
        }

        IxviVexBrige.OnEndPlay();
        Application.Quit();
    }
    #endregion
}
