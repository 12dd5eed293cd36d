using IxdeZo;
using IxdeZo.Data;
using LitJson;
using UnityEngine;

/// <summary>
/// The game's bridge to the platform SDKs: the signed-in account, the language, logout and
/// purchases. The platform SDKs are not part of this build; what would go to them is logged, and
/// purchases go to the platform's billing.
/// </summary>
public class MMSDKBrige : MonoSingleton<MMSDKBrige>
{
    /// <summary>
    /// The Android SDK the game is built with; 0 is none.
    /// </summary>
    public enum AndroidSDKType
    {
        None,
        SYMERIA,
        IxviVex,
        QuickSDK,
        MiSDK,
        Samsung,
        Sanxiang,
    }

    /// <summary>
    /// The platform account's user name, set when the SDK signs the player in.
    /// </summary>
    public static string SDKUserName = string.Empty;

    /// <summary>
    /// The SDK's session token and its user ID, set when the SDK signs the player in.
    /// </summary>
    public static string SessionID = string.Empty;
    public static string Platform_User_ID = string.Empty;

    public AndroidSDKType AndroidSdkType;

    public Language CurrentLanguage;

    /// <summary>
    /// Whether sharing to the social network is offered.
    /// </summary>
    public bool IsShareOn;

    /// <summary>
    /// Hands the current language on to the platform SDK.
    /// </summary>
    public void InitializeLanguage()
    {
        Debug.Log("SDK language: " + CurrentLanguage);
    }

    /// <summary>
    /// Signs the player in: on Android through the bridge of the SDK the game is built with (its
    /// answer comes back to the bridge); on another platform the device's local account signs in
    /// at once.
    /// </summary>
    public void Login()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            SYMERIABrige.Login();
            IxviVexBrige.Login();
            if (AndroidSdkType == AndroidSDKType.MiSDK)
            {
                SDKBridge.Login(string.Empty);
            }
            SamsungSDKBrige.Login();
            SanxiangSDK.Login();
            return;
        }
        SDKUserName = Singleton<AccountManager>.Instance.DeviceId;
        StateChange(true);
    }

    /// <summary>
    /// The SDK's sign-in state changed: once signed in, the login window no longer offers the SDK
    /// sign-in.
    /// </summary>
    public void StateChange(bool isLogin)
    {
        IxdeZo.UI.LoginWindowUI.ShowSDKLogin = !isLogin;
    }

    /// <summary>
    /// Logs the hero out of the game. Logging out of the account as well forgets the SDK user and
    /// has the login window offer the SDK sign-in again.
    /// </summary>
    public void LogoutCharacter(bool isLogoutAccount)
    {
        if (isLogoutAccount)
        {
            SDKUserName = string.Empty;
            IxdeZo.UI.LoginWindowUI.ShowSDKLogin = true;
        }
        MonoSingleton<GameManager>.Instance.SendLogoutRequest();
    }

    /// <summary>
    /// Hands the order to the platform's billing: on Android through the SDK's bridge, elsewhere
    /// to the desktop store's billing; the answer comes back to PurchaseResult.
    /// </summary>
    public void Purchase(string productId, string orderId, string productName, string productDescribe, float price)
    {
        JsonData order = new JsonData();
        order["ProductID"] = productId;
        order["OrderID"] = orderId;
        order["ProductName"] = productName;
        order["ProductDescribe"] = productDescribe;
        order["Price"] = (double)price;
        if (Application.platform == RuntimePlatform.Android)
        {
            SYMERIABrige.Pay(order.ToJson());
            IxviVexBrige.Pay(order.ToJson());
            if (AndroidSdkType == AndroidSDKType.MiSDK)
            {
                SDKBridge.Pay(order.ToJson());
            }
            SamsungSDKBrige.Pay(order.ToJson());
            SanxiangSDK.Pay(order.ToJson());
            return;
        }
        Billing.BillingService.Pay(gameObject.name, "PurchaseResult", order.ToJson());
    }

    /// <summary>
    /// The billing's answer to a purchase, sent to this object by name, goes to the payment manager.
    /// </summary>
    public void PurchaseResult(string json)
    {
        Singleton<SDKPayMentManager>.Instance.GetMsgFromSDK(json);
    }
}
