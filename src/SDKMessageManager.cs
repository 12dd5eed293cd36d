/*
 * Receives JSON messages from the Java side for MiSDK and branches on their ReturnType field. A
 * Login message clears IsTryingSDKLogin: on success it sets the user name from AccountUID, and on
 * failure it shows a localized error with ErrorDesc appended. A successful Pay message shows a
 * message and caches an order built from the user name, cpOrderId and the current hero's UUID.
 * OneKeyShare reads its Success flag and takes no action.
 */
using UnityEngine;
using JsonOrg;


public class SDKMessageManager : MonoBehaviour 
{
    public bool IsTryingSDKLogin { get; set; }
    static SDKMessageManager instance;
    /// <summary>
    /// SharedInstance looks up a GameObject named "SDKMessageManager" on first access. That object
    /// must exist in the scene, and its name matches the receiver name registered in Start.
    /// </summary>
    public static SDKMessageManager SharedInstance
    {
        get
        {
            if (instance == null) 
            {
                instance = GameObject.Find ("SDKMessageManager").GetComponent<SDKMessageManager> ();
            }
            return instance;
        }
    }

    private float timer;
    // Use this for initialization
    void Start () 
    {
        if (MonoSingleton<MMSDKBrige>.Instance.AndroidSdkType == MMSDKBrige.AndroidSDKType.MiSDK)
        {
            // Only MiSDK registers this object as the message receiver, so with any other SDK type
            // SDKMessageReceiver is never called from Java.
            SDKBridge.SetMessageReceiver("SDKMessageManager", "SDKMessageReceiver");
        }
        timer = 0;
    }

    public void SDKMessageReceiver(string message)
    {
        JsonObject jsonData = new JsonObject(message);
        // A ReturnType that matches none of the cases falls through the switch without effect.
        string strTypeValue = jsonData.GetString("ReturnType");
        switch (strTypeValue)
        {
            //登陆
            case "Login":
                {
                    bool bConnectSuccess = jsonData.GetBoolean("Success");
                    if (bConnectSuccess)
                    {
                        IsTryingSDKLogin = false;
                        timer = 0;
                        // For example, AccountUID 12345 gives the user name "mi12345".
                        MMSDKBrige.SDKUserName = "mi" + jsonData.GetLong("AccountUID").ToString();
                    }
                    else
                    {
                        IsTryingSDKLogin = false;
                        string strErrorDesc = jsonData.GetString("ErrorDesc");
						MessageHelper.ShowShortMessage(IxdeZo.LocalizationHelper.FormatString("LOCAL_TEXT_CS_424")+strErrorDesc);
                    }
                }
                break;
            //支付
            case "Pay":
                {
                    Debug.Log("获得支付返回值");
                    bool bConnectSuccess = jsonData.GetBoolean("Success");
                    if(bConnectSuccess)
                    {
						MessageHelper.ShowShortMessage(IxdeZo.LocalizationHelper.FormatString("LOCAL_TEXT_CS_408"));
						// The cached order reads User.Me.CurHero, so a current hero must exist
						// when the pay reply arrives.
						MonoSingleton<IxdeZo.ServerManager>.Instance.CacheOrder = new IxdeZo.CachedOrder(MMSDKBrige.SDKUserName, jsonData.GetString("cpOrderId"), IxdeZo.User.Me.CurHero.HeroUUID);
                        Debug.LogError("发送queryOrder消息成功");
					}
                }
                break;
            //分享
            case "OneKeyShare":
            {
                bool bConnectSuccess = jsonData.GetBoolean("Success");
                if (bConnectSuccess)
                {
                }
            }
            break;
        }
    }
}
