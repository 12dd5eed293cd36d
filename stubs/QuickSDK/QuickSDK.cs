// Stand-in for QuickSDK, the channel SDK that signs in and pays on Android channel builds. On this
// desktop platform no channel runs: the SDK keeps the game's listener, names no channel, and ends the
// game when asked to exit. The listener's callbacks are the SDK's answers; nothing here sends them.
using UnityEngine;

namespace quicksdk
{
    public class UserInfo
    {
        public string uid;
        public string token;
    }

    public class ErrorMsg
    {
        public string errMsg;
    }

    public class PayResult
    {
        public string orderId;
    }

    public class TaskInfo { }

    public class TaskInfoResult { }

    public class LogoutState { }

    public class MessageBoardInfo { }

    /// <summary>The game's receiver of the SDK's answers.</summary>
    public abstract class QuickSDKListener : MonoBehaviour
    {
        public abstract void onInitSuccess();
        public abstract void onInitFailed(ErrorMsg errMsg);
        public abstract void onLoginSuccess(UserInfo userInfo);
        public abstract void onLoginFailed(ErrorMsg errMsg);
        public abstract void onSwitchAccountSuccess(UserInfo userInfo);
        public abstract void onLogoutSuccess();
        public abstract void onPaySuccess(PayResult payResult);
        public abstract void onPayCancel(PayResult payResult);
        public abstract void onPayFailed(PayResult payResult);
        public abstract void onExitSuccess();
        public abstract void onShareSuccess();
        public abstract void onShareCancel();
        public abstract void onShareFiled(ErrorMsg errMsg);
    }

    public class QuickSDK
    {
        private static readonly QuickSDK _instance = new QuickSDK();

        private QuickSDKListener _listener;

        public static QuickSDK getInstance()
        {
            return _instance;
        }

        public void setListener(QuickSDKListener listener)
        {
            _listener = listener;
        }

        /// <summary>No channel: 0.</summary>
        public int channelType()
        {
            return 0;
        }

        public string channelName()
        {
            return string.Empty;
        }

        public void exitGame()
        {
            Application.Quit();
        }
    }
}
