/*
 * Bridge for the Samsung SDK. Login and Pay call Java methods on the activity, but only on Android
 * with the Samsung type selected. The LoginResult callback accepts the user id without a server
 * check, stores it in MMSDKBrige and marks the login complete.
 */
using UnityEngine;
using System.Collections;

public class SamsungSDKBrige : MonoBehaviour
{
    private static void innerCall(string strFunction, System.Object[] inParams)
    {
        if (Application.platform == RuntimePlatform.Android && MonoSingleton<MMSDKBrige>.Instance.AndroidSdkType == MMSDKBrige.AndroidSDKType.Samsung)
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
    public void LoginResult(string userId)
    {
        // This path has no session token, so SessionID is cleared. The user name is the id with a
        // "353@" prefix; for example, "u1" gives "353@u1".
        MMSDKBrige.SessionID = string.Empty; 
        MMSDKBrige.Platform_User_ID = userId;
        MMSDKBrige.SDKUserName = "353@" + userId;
        MessageHelper.ShowShortMessage(IxdeZo.LocalizationHelper.FormatString("LOCAL_TEXT_CS_330"));
        MonoSingleton<MMSDKBrige>.Instance.StateChange(true);
    }


}
