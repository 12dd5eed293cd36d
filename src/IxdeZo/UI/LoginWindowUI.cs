/*
 * The static ShowSDKLogin flag decides whether the SDK sign-in button or the start button shows,
 * and the current district's name is displayed. The start button connects to the current server
 * and then runs the account login, in that order.
 */
using System.Collections;
using FensaVel.UI;
using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// The start screen. While the platform account is not signed in, it offers the SDK sign-in;
    /// then it shows the district and enters it: connects to its server and logs in.
    /// </summary>
    public class LoginWindowUI : MMUIBaseWindow
    {
        /// <summary>
        /// This is static, so the choice persists between openings and can be set from outside the
        /// window. True shows only the SDK button.
        /// </summary>
        public static bool ShowSDKLogin = true;

        private GameObject btn_sdkLogin;

        private GameObject btn_start;

        private UILabel label_district;

        public override void LoadContent()
        {
            btn_sdkLogin = MMUIHelper.FindDeepChild(gameObject, "btn_sdkLogin").gameObject;
            btn_start = MMUIHelper.FindDeepChild(gameObject, "btn_start").gameObject;
            label_district = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_district");
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(btn_sdkLogin).onClick = SDKLogin;
            UIEventListener.Get(btn_start).onClick = StartGame;
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            RefreshUI();
        }

        private void RefreshUI()
        {
            btn_sdkLogin.SetActive(ShowSDKLogin);
            btn_start.SetActive(!ShowSDKLogin);
            label_district.text = DistrictManager.CurDistrict.DisName;
        }

        private void SDKLogin(GameObject btn)
        {
            MonoSingleton<MMSDKBrige>.Instance.Login();
            // Redraws straight after Login; the buttons swap only if ShowSDKLogin has changed by
            // the time this runs.
            RefreshUI();
        }

        private void StartGame(GameObject btn)
        {
            MonoSingleton<ServerManager>.Instance.ConnectCurServer();
            Singleton<AccountManager>.Instance.Login();
        }
    }
}
