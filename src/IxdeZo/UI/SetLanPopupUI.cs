/*
 * Each button's name carries its language, which is used both to show the mark and to read the
 * choice. On open, the mark follows the saved "cur_lan", or the SDK's current language if nothing
 * has been saved. A tap parses the name into a Language, stores it, writes the prefs and closes
 * the popup. Nothing here changes the language of the running game.
 */
using System;
using System.Collections;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// The choice of the game's language: one button a language, named "btn_" and the Language
    /// member, whose "choose" mark shows on the current one. A chosen language is saved as
    /// "cur_lan", which the next start reads.
    /// </summary>
    public class SetLanPopupUI : MMUIBaseWindow
    {
        private GameObject btn_close;

        private GameObject[] languageButtons;

        public override void LoadContent()
        {
            btn_close = MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject;
            // Each name must be "btn_" plus a Language member name, since ChooseLanguage parses
            // the rest. For example, "btn_Russian" gives "Russian".
            languageButtons = new GameObject[] {
                MMUIHelper.FindDeepChild(gameObject, "btn_English").gameObject,
                MMUIHelper.FindDeepChild(gameObject, "btn_Russian").gameObject,
            };
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(btn_close).onClick = ClosePage;
            foreach (var btn in languageButtons)
            {
                UIEventListener.Get(btn).onClick = ChooseLanguage;
            }
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // With no saved choice, the SDK's current language, as its enum name, is the fallback.
            string current = PlayerPrefs.GetString("cur_lan", MonoSingleton<MMSDKBrige>.Instance.CurrentLanguage.ToString());
            foreach (var btn in languageButtons)
            {
                // Only a button whose name matches gets the mark. A current language with no
                // button here shows no mark.
                MMUIHelper.FindDeepChild(btn, "choose").gameObject.SetActive(btn.name == "btn_" + current);
            }
        }

        private void ChooseLanguage(GameObject btn)
        {
            // Enum.Parse throws an exception for a name that is not a Language member.
            Language language = (Language)Enum.Parse(typeof(Language), btn.name.Substring("btn_".Length));
            PlayerPrefs.SetString("cur_lan", language.ToString());
            // PlayerPrefs.Save writes the choice to disk now, not only when the game quits.
            PlayerPrefs.Save();
            MMUIManager.Instance.CloseWindow("SetLanPopup");
        }

        private void ClosePage(GameObject btn)
        {
            MMUIManager.Instance.CloseWindow("SetLanPopup");
        }
    }
}
