/*
 * Forwards login, payment and analytics events from the game to Java methods of the Android
 * activity when the Android SDK type is IxviVex. Each static method packs its arguments into an
 * array in a fixed order and passes it, with the Java method's name, to innerCall, which does
 * nothing on other platforms or SDK types. The Java side must define a method for each name whose
 * parameters match the order and types packed here.
 */
using System.Collections;
using UnityEngine;
using LitJson;
using FensaVel;
using IxdeZo;
using IxdeZo.Data;

public class IxviVexBrige {
    public IxviVexBrige() {
    }

    /// <summary>
    /// Looks up Unity's current Android activity and calls the named Java method on it with the
    /// given arguments; the using blocks release both Java references after each call.
    /// </summary>
    static void innerCall(string strFunction, object[] inParams) {
        // Both conditions must hold, so in the editor, on iOS, or with another Android SDK type
        // selected, every method here does nothing.
        if (Application.platform == RuntimePlatform.Android && MonoSingleton<MMSDKBrige>.Instance.AndroidSdkType == MMSDKBrige.AndroidSDKType.IxviVex) {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                    // Arguments are matched by position, so the order in which callers add items
                    // to their lists is the Java parameter order.
                    jo.Call(strFunction, inParams);
                }
            }
        }
    }

    public static void Login() {
        Debug.LogError("Start to Login");
        ArrayList list = new ArrayList();
        // An empty array calls the Java method with no arguments.
        innerCall("Login", list.ToArray());
    }

    public static void Pay(string strParams) {
        Debug.LogError("Start to Pay");
        ArrayList list = new ArrayList();
        list.Add(strParams);
        innerCall("Pay", list.ToArray());
    }

    public static void OnLoadFinish(long duration) {
        Debug.LogError("On LoadFinish");
        ArrayList list = new ArrayList();
        // The value stays a long, so the Java method must take a long parameter.
        list.Add(duration);
        innerCall("OnLoadFinish", list.ToArray());
    }

    public static void OnEnterRegister() {
        Debug.LogError("On OnEnterRegister");
        ArrayList list = new ArrayList();
        innerCall("OnEnterRegister", list.ToArray());
    }

    public static void OnEnterLogin() {
        Debug.LogError("On OnEnterLogin");
        ArrayList list = new ArrayList();
        innerCall("OnEnterLogin", list.ToArray());
    }

    /// <summary>
    /// 创建角色和进入角色会触发此函数
    /// </summary>
    public static void OnSaved(string userName, int level, string gameServer) {
        Debug.LogError("On Saved");
        // Fixed values: every call sends server id 18 and role id 1, whatever role or server is
        // being saved.
        int serverId = 18;

        int roleId = 1;

        ArrayList list = new ArrayList();
        list.Add(userName);
        list.Add(level);
        // Role id goes before server id, giving the Java order userName, level, roleId, serverId,
        // gameServer.
        list.Add(roleId);
        list.Add(serverId);
        list.Add(gameServer);
        innerCall("OnSaved", list.ToArray());
    }

    public static void SetLevel(int level) {
        Debug.LogError("On SetLevel");
        ArrayList list = new ArrayList();
        list.Add(level);
        innerCall("SetLevel", list.ToArray());
    }

    public static void OnBeginPlay() {
        Debug.LogError("On BeginPlay");
        ArrayList list = new ArrayList();
        innerCall("OnBeginPlay", list.ToArray());
    }

    public static void OnEndPlay() {
        Debug.LogError("On EndPlay");
        ArrayList list = new ArrayList();
        innerCall("OnEndPlay", list.ToArray());
    }

    public static void OnEnterBackground() {
        Debug.LogError("On OnEnterBackground");
        ArrayList list = new ArrayList();
        innerCall("OnEnterBackground", list.ToArray());
    }

    public static void OnSelectRole(string roleName) {
        Debug.LogError("On SelectRole");
        ArrayList list = new ArrayList();
        list.Add(roleName);
        innerCall("OnSelectRole", list.ToArray());
    }

    /// <summary>
    /// 进入充值页面记录的点
    /// </summary>
    public static void OnEnterChargePage(string eventSource) {
        Debug.LogError("On OnEnterChangePage");
        ArrayList list = new ArrayList();
        list.Add(eventSource);
        innerCall("OnEnterChargePage", list.ToArray());
    }

    /// <summary>
    /// 充值回调
    /// </summary>
    public static void OnChargeCallBack(string orderId, string iapId, int currencyAmount, string currencyType, float vcAmount, string paymentType, int state) {
        // Packs seven values in parameter order; unlike most methods here it writes no log line.
        ArrayList list = new ArrayList();
        list.Add(orderId);
        list.Add(iapId);
        list.Add(currencyAmount);
        list.Add(currencyType);
        // The float stays a float in the call, while price in OnPurchase and OnUse stays a double,
        // so each must match its Java parameter type.
        list.Add(vcAmount);
        list.Add(paymentType);
        list.Add(state);
        innerCall("OnChargeCallBack", list.ToArray());
    }

    public static void OnPurchase(string item, int number, double price) {
        Debug.LogError("On Purchase");
        ArrayList list = new ArrayList();
        list.Add(item);
        list.Add(number);
        list.Add(price);
        innerCall("OnPurchase", list.ToArray());
    }

    /// <summary>
    /// 使用钻石购买商品
    /// </summary>
    public static void OnUse(string item, int number, double price) {
        // Same argument order as OnPurchase, sent to a separate Java method; this one writes no
        // log line.
        ArrayList list = new ArrayList();
        list.Add(item);
        list.Add(number);
        list.Add(price);
        innerCall("OnUse", list.ToArray());
    }

    public static void OnMissionCallBack(string missionId, int state) {
        Debug.LogError("On OnMissionCallBack");
        ArrayList list = new ArrayList();
        list.Add(missionId);
        list.Add(state);
        innerCall("OnMissionCallBack", list.ToArray());
    }

    public static void OnReward(int vcAmount, string reason) {
        Debug.LogError("On Reward");
        ArrayList list = new ArrayList();
        list.Add(vcAmount);
        list.Add(reason);
        innerCall("OnReward", list.ToArray());
    }
}
