using FensaVel.UI;

namespace IxdeZo.UI
{
    /// <summary>
    /// The start screen. While the platform account is not signed in, it offers the SDK sign-in.
    /// </summary>
    public class LoginWindowUI : MMUIBaseWindow
    {
        public static bool ShowSDKLogin = true;
    }
}
