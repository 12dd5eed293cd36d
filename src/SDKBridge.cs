/*
 * Static bridge from Unity to Java methods on the Android activity, reached through
 * UnityPlayer.currentActivity. Command methods pack their arguments into an object array and call
 * a named Java method that returns nothing. The MiStatistics methods first serialize their fields
 * into a JSON string and run only when MiSDK is the selected SDK. The getters call
 * string-returning Java methods for device identifiers and the app signature. Every Java call sits
 * behind a platform check, so off Android these methods either do nothing or return empty or fixed
 * defaults.
 */
using UnityEngine;
using System.Collections;
using JsonOrg;

public class SDKBridge
{
    #region private function
    /// <summary>
    /// The activity is looked up again on each call, and both JNI wrappers are disposed by the
    /// using blocks. The method name and argument list must match a method on the activity. This
    /// helper does no platform check of its own, so every caller guards it first.
    /// </summary>
    private static void innerCall(string strFunction, System.Object[] inParams)
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj_JavaActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                obj_JavaActivity.Call(strFunction, inParams);
            }
        }
    }
    #endregion

    #region public function
    /// <summary>
    /// Tells the Java side which GameObject and method should receive its messages;
    /// SDKMessageManager passes "SDKMessageManager" and "SDKMessageReceiver".
    /// </summary>
    public static void SetMessageReceiver(string strObjName, string strMethodName)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // ToArray turns the list into an object array that holds the object name first and the
            // method name second.
            System.Collections.ArrayList arrParams = new System.Collections.ArrayList();
            arrParams.Add(strObjName);
            arrParams.Add(strMethodName);
            innerCall("_FromUnity_SetMessageReceiver", arrParams.ToArray());
        }
    }

    /// <summary>
    /// Passes strParams through unchanged as the only argument to the activity's login method.
    /// </summary>
    public static void Login(string strParams)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            System.Collections.ArrayList arrParams = new System.Collections.ArrayList();
            arrParams.Add(strParams);
            innerCall("_FromUnity_Login", arrParams.ToArray());
        }
    }

    /// <summary>
    /// Pay, GetSimCardType and OneKeyShare follow the same pattern as Login: one string is
    /// forwarded as is to the matching Java method.
    /// </summary>
    public static void Pay(string strParams)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            System.Collections.ArrayList arrParams = new System.Collections.ArrayList();
            arrParams.Add(strParams);
            innerCall("_FromUnity_Pay", arrParams.ToArray());
        }
    }

    public static void GetSimCardType(string strParams)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            System.Collections.ArrayList arrParams = new System.Collections.ArrayList();
            arrParams.Add(strParams);
            innerCall("_FromUnity_GetSimCardType", arrParams.ToArray());
        }
    }

    public static void OneKeyShare(string strParams)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            System.Collections.ArrayList arrParams = new System.Collections.ArrayList();
            arrParams.Add(strParams);
            innerCall("_FromUnity_OneKeyShare", arrParams.ToArray());
        }
    }

    /// <summary>
    /// 统计登陆
    /// </summary>
    /// <param name="roleId">玩家角色ID</param>
    /// <param name="level">玩家角色等级</param>
    public static void MiStatistics_Login(string roleId, string level)
    {
        // Statistics calls need both the Android platform and the MiSDK type; with any other SDK
        // type they do nothing.
        if (Application.platform == RuntimePlatform.Android && MonoSingleton<MMSDKBrige>.Instance.AndroidSdkType == MMSDKBrige.AndroidSDKType.MiSDK)
        {
            // For example, roleId "42" and level "7" become a JSON object with RoleId "42" and
            // Level "7", which is sent as one string.
            JsonObject jsonData = new JsonObject(); 
            jsonData.Put("RoleId", roleId);
            jsonData.Put("Level", level);
            System.Collections.ArrayList arrParams = new System.Collections.ArrayList();
            arrParams.Add(jsonData.ToString());
            innerCall("_MiStatistics_Login", arrParams.ToArray());
        }
    }

    /// <summary>
    /// 统计注册角色
    /// </summary>
    /// <param name="roleId">玩家角色ID</param>
    public static void MiStatistics_Register(string roleId)
    {
        if (Application.platform == RuntimePlatform.Android && MonoSingleton<MMSDKBrige>.Instance.AndroidSdkType == MMSDKBrige.AndroidSDKType.MiSDK)
        {
            // Registration statistics send only the RoleId key.
            JsonObject jsonData = new JsonObject();
            jsonData.Put("RoleId", roleId);
            System.Collections.ArrayList arrParams = new System.Collections.ArrayList();
            arrParams.Add(jsonData.ToString());
            innerCall("_MiStatistics_Register", arrParams.ToArray());
        }
    }

    /// <summary>
    /// 充值前调用
    /// </summary>
    /// <param name="roleId">玩家角色ID</param>
    /// <param name="level">玩家角色等级</param>
    /// <param name="cent">玩家象数量</param>
    public static void MiStatistics_BeforeRecharge(string roleId, string level, string cent)
    {
        // The before-recharge call sends RoleId, Level and Cent, all as strings.
        if (Application.platform == RuntimePlatform.Android && MonoSingleton<MMSDKBrige>.Instance.AndroidSdkType == MMSDKBrige.AndroidSDKType.MiSDK)
        {
            JsonObject jsonData = new JsonObject();
            jsonData.Put("RoleId", roleId);
            jsonData.Put("Level", level);
            jsonData.Put("Cent", cent);
            System.Collections.ArrayList arrParams = new System.Collections.ArrayList();
            arrParams.Add(jsonData.ToString());
            innerCall("_MiStatistics_BeforeRecharge", arrParams.ToArray());
        }
    }

    /// <summary>
    /// 充值后调用
    /// </summary>
    /// <param name="roleId">玩家角色ID</param>
    /// <param name="level">玩家角色等级</param>
    /// <param name="cent">玩家象数量</param>
    public static void MiStatistics_AfterRecharge(string roleId, string level, string cent)
    {
        // The after-recharge call sends the same three keys as the before-recharge call but
        // reaches a different Java method.
        if (Application.platform == RuntimePlatform.Android && MonoSingleton<MMSDKBrige>.Instance.AndroidSdkType == MMSDKBrige.AndroidSDKType.MiSDK)
        {
            JsonObject jsonData = new JsonObject();
            jsonData.Put("RoleId", roleId);
            jsonData.Put("Level", level);
            jsonData.Put("Cent", cent);
            System.Collections.ArrayList arrParams = new System.Collections.ArrayList();
            arrParams.Add(jsonData.ToString());
            innerCall("_MiStatistics_AfterRecharge", arrParams.ToArray());
        }
    }

    /// <summary>
    /// Unlike innerCall, this method disposes the JNI wrappers by hand. Off Android it returns the
    /// empty string, and the value from getIMEI is returned and logged without any change.
    /// </summary>
    public static string GetDeviceIMEI()
    {
        string ret = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            ret = obj_Activity.Call<string>("getIMEI");
            obj_Activity.Dispose();
            cls_UnityPlayer.Dispose();
        }
        Debug.Log("++++IMEI = " + ret);

        return ret;
    }

    /// <summary>
    /// Returns the empty string on every platform.
    /// </summary>
    public static string GetDeviceIDFA()
    {
        string ret = string.Empty;
        Debug.Log("++++IDFA = " + ret);

        return ret;
    }

    public static string GetDeviceMAC()
    {
        string ret = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            ret = obj_Activity.Call<string>("getMac");
            obj_Activity.Dispose();
            cls_UnityPlayer.Dispose();
        }
        Debug.Log("++++MAC = " + ret);

        return ret;
    }

    public static string GetDeviceSN()
    {
        string ret = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            ret = obj_Activity.Call<string>("getSN");
            obj_Activity.Dispose();
            cls_UnityPlayer.Dispose();
            // A null or empty value from getSN is normalized to the empty string, so on Android
            // callers never get null here.
            if (string.IsNullOrEmpty(ret))
            {
                ret = string.Empty;
            }
        }
        Debug.Log("++++SN = " + ret);

        return ret;
    }

    public static string GetChannelID() 
    { 

		// The splash scene's channel name is the default. On Android, when
		// SplashSceneManager.IsQuickSDK is set, QuickSDK's channel name replaces it; this check
		// uses that flag rather than AndroidSdkType.
		string ret = SplashSceneManager.channelName;
		if(Application.platform == RuntimePlatform.Android && SplashSceneManager.IsQuickSDK) {
			ret = quicksdk.QuickSDK.getInstance().channelName();
        }
        return ret;
    }

    public static string GetArea()
    {
        string ret = "android";
        if (Application.platform == RuntimePlatform.Android)
        {
			// Returns "yyb" only for QuickSDK with channel type 32. Other Android cases give
			// "android", iPhone gives "IOS" in upper case, and any other platform, including the
			// editor, keeps "android".
			if(MonoSingleton<MMSDKBrige>.Instance.AndroidSdkType == MMSDKBrige.AndroidSDKType.QuickSDK && quicksdk.QuickSDK.getInstance().channelType() == 32){
				ret = "yyb";
			}else{
            	ret = "android";
			}
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ret = "IOS";
        }

        return ret;
    }

    public static string GetDeviceType()
    {
        // Same platform split as GetArea but without the channel case, and with "ios" in lower
        // case.
        string ret = "android";
        if (Application.platform == RuntimePlatform.Android)
        {
            ret = "android";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ret = "ios";
        }
        return ret; 
    }

    public static string GetSign()
    {
		// The literal default is returned off Android or when AndroidSdkType is the enum's zero
		// value. Otherwise the activity's getSign result is used, with null mapped to the empty
		// string.
		string ret = "YOUR_APP_SIGN";
        if (Application.platform == RuntimePlatform.Android && MonoSingleton<MMSDKBrige>.Instance.AndroidSdkType != 0)
        {
            AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            ret = obj_Activity.Call<string>("getSign");
            if (string.IsNullOrEmpty(ret))
            {
                ret = string.Empty;
            }
        }
        Debug.Log("++++Sign = " + ret);

        return ret; 
    }
    #endregion
}
