/*
 * Bridge to the Android activity for the SYMERIA SDK. Static methods pack their arguments and call
 * Java methods by name, and innerCall does nothing unless the app runs on Android with SYMERIA
 * selected. The public methods that take one string parameter are the callbacks. LoginResult takes
 * the string as the user name and marks the login complete. LogoutSuccess returns the game to the
 * SDK login. The exit callbacks log off and quit. ShareResult grants a reward on success. The
 * friend and price callbacks pass their data on to FbFriendsManager and PurchaseManager.
 */
using UnityEngine;
using System.Collections;

using IxdeZo.Data;

public class SYMERIABrige : MonoBehaviour
{
    /// <summary>
    /// Because the platform and SDK guard sits inside innerCall, the public methods can be called
    /// anywhere and still write their log lines.
    /// </summary>
    private static void innerCall(string strFunction, System.Object[] inParams)
    {
        if (Application.platform == RuntimePlatform.Android && MonoSingleton<MMSDKBrige>.Instance.AndroidSdkType == MMSDKBrige.AndroidSDKType.SYMERIA)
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
    /// <summary>
    /// InitializeSDK only logs and makes no Java call.
    /// </summary>
    public static void InitializeSDK()
    {
        Debug.LogError("Start to _InitializeSDK");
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
    public static void HelpShiftLogin(string R2Uid, string RoleName)
    {
        Debug.LogError("Start to Pay");
        System.Collections.ArrayList arrParams = new System.Collections.ArrayList();
        arrParams.Add(R2Uid);
        arrParams.Add(RoleName);
        innerCall("HelpShiftLogin", arrParams.ToArray());
    }

    public static void ShowHelpShiftView(string RoleName, string RoleLevel, string ServerID)
    {
        Debug.LogError("Start to Pay");
        System.Collections.ArrayList arrParams = new System.Collections.ArrayList();
        arrParams.Add(RoleName);
        arrParams.Add(RoleLevel);
        arrParams.Add(ServerID);
        innerCall("ShowHelpShiftView", arrParams.ToArray());
    }

    /// <summary>
    /// The seven arguments go in this fixed order, with level and dataType boxed as ints and the
    /// rest as strings, and they must match the Java method's parameters.
    /// </summary>
    public static void SetRole(string roleId, string roleName, string serverId, int level, int dataType, string roleCTime, string roleLevelMTime)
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
    public static void TrackEvent(string token)
    {
        Debug.LogError("Track Event "+token);
        System.Collections.ArrayList arrParams = new System.Collections.ArrayList();
        arrParams.Add(token);
        // The token is forwarded to the Java method named SendAdjustEvent.
        innerCall("SendAdjustEvent", arrParams.ToArray());
    }

    public static void RefreshStore()
    {
        Debug.LogError("Refresh Store");
        System.Collections.ArrayList arrParams = new System.Collections.ArrayList();
        innerCall("RefreshStore", arrParams.ToArray());
    }

    public static void ShareToFacebook()
    {
        Debug.LogError("Share To Facebook");
        System.Collections.ArrayList arrParams = new System.Collections.ArrayList();
        innerCall("ShareToFacebook", arrParams.ToArray());
    }

    public static void GetGameFriends()
    {
        System.Collections.ArrayList arrParams = new System.Collections.ArrayList();
        innerCall("GetGameFriends", arrParams.ToArray());
    }

    public static void GetInvitableFriends()
    {
        System.Collections.ArrayList arrParams = new System.Collections.ArrayList();
        innerCall("GetInvitableFriends", arrParams.ToArray());
    }

    public static void InviteFriend(string friendId)
    {
        System.Collections.ArrayList arrParams = new System.Collections.ArrayList();
        arrParams.Add(friendId);
        innerCall("InviteFriend", arrParams.ToArray());
    }

    public void GetInvitableFriendsCallback(string data)
    {
        Singleton<FbFriendsManager>.Instance.GetFriendsListSuccess(data);
    }

    public void GetGameFriendsCallback(string data)
    {

    }

    public void InviteFriendCallback(string data)
    {
        // Only the exact string "success" is forwarded to FbFriendsManager; any other value shows
        // a fixed failure message.
        if (data.Equals("success"))
        {
            Singleton<FbFriendsManager>.Instance.InvideFriendCallBack(data);
        }
        else
        {
            MessageHelper.ShowShortMessage("邀請失敗");
        }
    }

    public void ShareResult(string msg)
    {
        Debug.LogError("ShareResult:" + msg);

        // The match is case-sensitive: "Success" grants the reward, "Cancel" shows a cancel
        // notice, and any other text is shown to the player as is.
        if(msg == "Success")
        {
            //给玩家分享奖励
            CommonRewardData reward = RewardHelper.GetCommonReward(CommonRewardType.Diamond, 1, 100);
            RewardHelper.GetReward(reward, RewardSourceType.Other);
            RewardHelper.ShowCommonRewardPopup(reward);

            //记录分享的朋友
            Singleton<FbFriendsManager>.Instance.AddInvitedNum();

            // After the invited count changes, a Data/ModuleUnlock event is broadcast.
            Singleton<MessageManager>.Instance.CastEvent("Data", "ModuleUnlock");

        }
        else if(msg == "Cancel")
        {
            MessageHelper.ShowShortMessage("Canceled");
        }
        else
        {
            MessageHelper.ShowShortMessage(msg);
        }
        
    }

    public void PriceResult(string msg)
    {
        Debug.LogError("PriceResult:" + msg);
        // The raw message is passed straight to PurchaseManager to refresh store prices.
        Singleton<PurchaseManager>.Instance.RefreshStorePrice(msg);

    }

    public void LoginResult(string result)
    {
		// The whole result string becomes the user name, and the login is marked complete without
		// any server request, unlike the QuickSDK and Sanxiang paths.
		string Uid = result;
        Debug.LogError(result);

        MMSDKBrige.SDKUserName = Uid;
        MessageHelper.ShowShortMessage("Account verification success");
        MonoSingleton<MMSDKBrige>.Instance.StateChange(true);
    }

    public void LogoutSuccess(string msg)
    {
        MMSDKBrige.SDKUserName = string.Empty;
        UI.UIScripts.AlphaMaskTransition.Create().SimpleFadeInOut(0.3f);
        MonoSingleton<IxdeZo.GameManager>.Instance.SendLogoutRequest();
        IxdeZo.UI.LoginWindowUI.ShowSDKLogin = true;
    }

    public void ExitGameSuccess(string msg)
    {
        // The login-off log is written only when the game has started; OnEndPlay and Quit always
        // run.
        if (IxdeZo.GameManager.IsGameStart)
        {
            IxviVexDataLog.LogLoginOff(2, 0);
        }

        IxviVexBrige.OnEndPlay();
        Application.Quit();
    }

    public void ExitWithPopup(string msg)
    {
        // The same exit steps as ExitGameSuccess run only when the player presses yes in the
        // popup.
        System.Action action_confirm = delegate
        {
            if (IxdeZo.GameManager.IsGameStart)
            {
                IxviVexDataLog.LogLoginOff(2, 0);
            }

            IxviVexBrige.OnEndPlay();
            Application.Quit();
        };
        FensaVel.UI.MMUIManager.Instance.OpenWindow("NormalMessagePopup",FensaVel.UI.MMUIHelper.Hash(new object[] {
			"content",IxdeZo.LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_121"),
			"action_yes",action_confirm
		}));
    }
}
