/*
 * Drives the settings popup. LoadContent caches child widgets by name, and OnInitialize then
 * attaches click handlers to them, so LoadContent has to run first. Each OnWindowOpen resets the
 * popup to its main page and refreshes the profile area and the new-mail badge. The volume page is
 * shown inside this same window, while the other buttons open separate windows by name through
 * MMUIManager. The window also subscribes to NewLogicManager for mail updates, and it can post the
 * current hero's decrypted local save data to the server.
 */
using UnityEngine;
using System.Collections;
using System;
using FensaVel;
using FensaVel.UI;
using FensaVel.Helper;
using IxdeZo.Data;
using BestHTTP;
using System.Text;
using XLua;
namespace IxdeZo.UI
{
    [XLua.LuaCallCSharp]
    [Hotfix]
    public class SettingPopupUI : FensaVel.UI.MMUIBaseWindow
    {
        UILabel label_title;
        GameObject btn_close;
        GameObject MainPage;
        GameObject VolumePage;
        UISprite heroIcon;
        UILabel UserId;
        GameObject btn_setting;
        GameObject btn_quit;
        GameObject btn_mail;
        GameObject btn_fightSetting;
        GameObject btn_localLog;
        GameObject btn_announce;
        GameObject btn_blackList;
        GameObject btn_idPlay;
        GameObject btn_setlan;
        GameObject mail_new;
        UILabel mail_num;
        public override void LoadContent()
        {
            // Each lookup searches the whole hierarchy by object name, so renaming a child in the
            // prefab breaks the matching field here.
            label_title = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_title");
            btn_close = MMUIHelper.FindDeepChild(this.gameObject, "btn_close").gameObject;
            MainPage = MMUIHelper.FindDeepChild(this.gameObject, "MainPage").gameObject;
            VolumePage = MMUIHelper.FindDeepChild(this.gameObject, "VolumePage").gameObject;
            btn_quit = MMUIHelper.FindDeepChild(gameObject, "btn_quit").gameObject;
            btn_setting = MMUIHelper.FindDeepChild(this.gameObject, "btn_setting").gameObject;
            btn_mail = MMUIHelper.FindDeepChild(this.gameObject, "btn_mail").gameObject;
            btn_localLog = MMUIHelper.FindDeepChild(this.gameObject, "btn_localLog").gameObject;
            btn_blackList = MMUIHelper.FindDeepChild(this.gameObject, "btn_blackList").gameObject;

            // The head icon and ID label are found under btn_quit, so RefreshUI hides them along
            // with the logout button when logout is disabled.
            heroIcon = MMUIHelper.FindDeepChild<UISprite>(btn_quit, "icon_head");
            UserId = MMUIHelper.FindDeepChild<UILabel>(btn_quit, "label_id");

            // The badge label is searched only under the badge, which is searched only under
            // btn_mail.
            mail_new = MMUIHelper.FindDeepChild(btn_mail, "haveNew").gameObject;
            mail_num = MMUIHelper.FindDeepChild<UILabel>(mail_new, "label_isNew");

            btn_fightSetting = MMUIHelper.FindDeepChild(this.gameObject, "btn_fightSetting").gameObject;
            btn_idPlay = MMUIHelper.FindDeepChild(this.gameObject, "btn_idPlay").gameObject;
            btn_setlan = MMUIHelper.FindDeepChild(this.gameObject, "btn_setlan").gameObject;
            btn_announce = MMUIHelper.FindDeepChild(this.gameObject, "btn_announce").gameObject;
            label_mengMi = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_mengMi");
        }

        private UILabel label_mengMi;

        public void HandlerNewLogic(string key)
        {
            // Only the "NewMail" key matters here, and it is ignored while the window is hidden;
            // OnWindowOpen refreshes the badge anyway, so no update is lost.
            if (key == "NewMail" && this.isActiveAndEnabled)
                RefreshNewLogic();
        }

        public override void OnInitialize()
        {
            base.OnInitialize();

            // Every field used below comes from LoadContent, so that method must run before this
            // one.
            UIEventListener.Get(btn_close).onClick = ClosePage;
            UIEventListener.Get(btn_quit).onClick = QuitGame;
            UIEventListener.Get(btn_setting).onClick = OpenVolumePage;
            UIEventListener.Get(btn_mail).onClick = OpenMail;
            UIEventListener.Get(btn_fightSetting).onClick = FightSetting;
            UIEventListener.Get(btn_localLog).onClick = SendLocalLog;
            UIEventListener.Get(btn_blackList).onClick = OpenBlackListPopup;
            UIEventListener.Get(btn_idPlay).onClick = GetIdPlay;
            UIEventListener.Get(btn_setlan).onClick = SetLanguage;
            // The "isShow" flag is the only argument handed to the announcement window.
            UIEventListener.Get(btn_announce).onClick = (obj) =>
            {
                var ht = new Hashtable();
                ht.Add("isShow", true);
                MMUIManager.Instance.OpenWindow("AnnouncementPopup", ht);
            };

            // This subscription is paired with the removal in OnDestroy; without that removal, the
            // singleton would keep calling into a destroyed window.
            NewLogicManager.Instance.NewLogicEvent += HandlerNewLogic;
        }

        public override void OnDestroy()
        {
            NewLogicManager.Instance.NewLogicEvent -= HandlerNewLogic;
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // btn_quit is passed only because its name is not "btn_setting", which sends
            // OpenVolumePage down its main-page branch, so each open starts on the main page.
            OpenVolumePage(btn_quit);
            RefreshUI();
            RefreshNewLogic();
        }

        public void RefreshUI()
        {
            // The logout button's visibility comes from UniData on each refresh rather than being
            // fixed once in LoadContent.
            btn_quit.SetActive(MonoSingleton<UniData>.Instance.IsLogoutOpen);
            heroIcon.spriteName = HeroUIUtil.GetHeroHeadIconName(User.Me.CurHero);
            UserId.text = "ID:" + User.Me.CurHero.HeroUUID;
            label_mengMi.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_332");
        }

        public void RefreshNewLogic()
        {
            // The badge shows the fixed text "new" rather than a count.
            mail_new.gameObject.SetActive(NewLogicManager.Instance.hasNewMail);
            if (NewLogicManager.Instance.hasNewMail)
                mail_num.text = "new";
        }

        public void ClosePage(GameObject btn)
        {
            MMUIManager.Instance.CloseWindow("SettingPopup");
        }

        public void OpenVolumePage(GameObject btn)
        {
            // The page is chosen by the clicked object's name, and only "btn_setting" opens the
            // volume page. The volume page's RefreshUI runs each time it is shown, so its sliders
            // and quality buttons reflect the current settings.
            if (btn.name == "btn_setting")
            {
                MainPage.SetActive(false);
                VolumePage.SetActive(true);
                VolumePage.GetComponent<VolumeSettingPageUI>().RefreshUI();
                label_title.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_119");
            }
            else
            {
                MainPage.SetActive(true);
                VolumePage.SetActive(false);
                label_title.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_91");
            }
        }



        public void SetLanguage(GameObject btn)
        {
            MMUIManager.Instance.OpenWindow("SetLanPopup");
        }

        public void OpenMail(GameObject btn)
        {
            MMUIManager.Instance.OpenWindow("MailBoxPopup");
        }

        /// <summary>
        /// 请求退出游戏
        /// </summary>
        public void QuitGame(GameObject btn)
        {
            // Both answers close this popup, but only "yes" also logs the character out.
            // NormalMessagePopup reads the content and the two actions from the Hashtable keys
            // below.
            System.Action yesAction = () =>
            {
                MMUIManager.Instance.CloseWindow("SettingPopup");
                //退出登录
                MMSDKBrige.Instance.LogoutCharacter(true);
            };

            System.Action noAction = () =>
            {
                MMUIManager.Instance.CloseWindow("SettingPopup");
            };

            var ht = new Hashtable();
            ht.Add("content", LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_90"));
            ht.Add("action_yes", yesAction);
            ht.Add("action_no", noAction);

            MMUIManager.Instance.OpenWindow("NormalMessagePopup", ht);
        }


        void FightSetting(GameObject button)
        {
            MMUIManager.Instance.OpenWindow("FightSettingPopup");
        }

        private void OpenBlackListPopup(GameObject button)
        {
            MMUIManager.Instance.OpenWindow("BlackListPopup");
        }

        void SendLocalLog(GameObject button)
        {
            // Sends a POST form to the main server, and both the connect and the overall timeout
            // are 8 seconds.
            var request = new BestHTTP.HTTPRequest(new System.Uri(ServerManager.MainServerUri + "log/send-local-log"));
            request.MethodType = BestHTTP.HTTPMethods.Post;
            request.Timeout = new TimeSpan(0, 0, 8);
            request.ConnectTimeout = new TimeSpan(0, 0, 8);
            request.AddField("sdkUserName", MMSDKBrige.SDKUserName);
            request.AddField("userUUID", User.Me.CurHero.HeroUUID);
            request.AddField("userHeroName", User.Me.CurHero.UserHeroName);
            request.AddField("localData", GetLocalData());
            request.Send();

            // The waiting overlay appears once the request is sent and is hidden at the start of
            // the callback, whatever the outcome.
            CommonWaiting.Instance.SetActive(true);

            request.Callback = delegate (HTTPRequest originalRequest, BestHTTP.HTTPResponse response)
            {
                CommonWaiting.Instance.SetActive(false);
                // A missing response (for example after a timeout), a failed response, or any
                // status other than 200 all show the same failure message.
                if (response == null || !response.IsSuccess || response.StatusCode != 200)
                {
                    MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_651"));
                    return;
                }
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_652"));
            };
        }

        private string GetLocalData()
        {
            // Builds the string as "key%value$" for each saved key that starts with the current
            // hero's UUID, with each value decrypted through DBHelper. For example, keys "U1a" and
            // "U1b" give "U1a%…$U1b%…$". Keys belonging to other heroes are skipped, and if no key
            // matches, the result is an empty string.
            var r = new StringBuilder();
            foreach (var key in LocalSaveDataManager.Instance.DataKeyList)
            {
                if (key.StartsWith(User.Me.CurHero.HeroUUID))
                {
                    var raw = PlayerPrefs.GetString(key);
                    r.Append(key);
                    r.Append("%");
                    r.Append(MonoSingleton<DBHelper>.Instance.DecryptString(raw));
                    r.Append("$");
                }
            }
            return r.ToString();
        }

        void GetIdPlay(GameObject btn)
        {
            // The name, the level, and the current district ID are all passed to SYMERIABrige as
            // strings.
            string name = User.Me.CurHero.UserHeroName;
            var lvl = User.Me.CurHero.RoleLevel;
            SYMERIABrige.ShowHelpShiftView(name, lvl.ToString(), DistrictManager.CurDistrict.DisId.ToString());
        }
    }
}
