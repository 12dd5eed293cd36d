/*
 * Runs the volume and graphics-quality page shown inside the settings popup. Awake caches both
 * sliders and binds every quality button. RefreshUI copies the volumes from GameSetting into the
 * sliders, highlights the button whose QualityNum matches Unity's current quality level, and saves
 * that level to PlayerPrefs. SetBgmVolume and SetAudioVolume write the slider values back to
 * GameSetting.
 */
using UnityEngine;
using FensaVel;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class VolumeSettingPageUI : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// The PlayerPrefs key under which the chosen quality level is stored.
        /// </summary>
        const string UserQualitySettingName = "FJJUserQualitySettings";

        UISlider totalVolumeSlider;
        UISlider backVolumeSlider;

        [SerializeField]
        GameObject[] QualitySettingButtons;

        void Awake()
        {
            LoadContent();

            // The buttons are assigned in the inspector, and each needs a ChooseQualityButtonUI
            // component, because RefreshUI and SetQualityLevel read its QualityNum.
            foreach (var v in QualitySettingButtons)
            {
                UIEventListener.Get(v).onClick = SetQualityLevel;
            }
        }
        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void LoadContent()
        {
            totalVolumeSlider = FensaVel.UI.MMUIHelper.FindDeepChild<UISlider>(this.gameObject, "totalvolumeSlider");
            backVolumeSlider = FensaVel.UI.MMUIHelper.FindDeepChild<UISlider>(this.gameObject, "backVolumeSlider");
        }

        public void RefreshUI()
        {
            backVolumeSlider.value = GameSetting.Instance.BgmVolumn;
            totalVolumeSlider.value = GameSetting.Instance.AudioVolumn;

            int qualityNum = QualitySettings.GetQualityLevel();

            foreach (var v in QualitySettingButtons)
            {
                var buttonUI = v.GetComponent<ChooseQualityButtonUI>();
                // Exactly one button is highlighted only if each QualityNum is distinct; every
                // button that does not match is cleared.
                if ((int)buttonUI.QualityNum == qualityNum)
                {
                    buttonUI.SetActive();
                }
                else
                {
                    buttonUI.SetFalse();
                }
            }

            // The level is saved on every refresh, including when SettingPopupUI merely opens this
            // page, not just after a change.
            PlayerPrefs.SetInt(UserQualitySettingName, qualityNum);
            PlayerPrefs.Save();

            Debug.Log("储存画面设置！" + qualityNum);
        }

        public void SetBgmVolume()
        {
            GameSetting.Instance.BgmVolumn = backVolumeSlider.value;
        }

        public void SetAudioVolume()
        {
            GameSetting.Instance.AudioVolumn = totalVolumeSlider.value;
        }

        public void SetQualityLevel(GameObject btn)
        {
            int qualityNum = (int)btn.GetComponent<ChooseQualityButtonUI>().QualityNum;
            // The true argument applies expensive changes such as anti-aliasing immediately.
            // RefreshUI then re-highlights the buttons and saves the new level.
            QualitySettings.SetQualityLevel(qualityNum, true);
            RefreshUI();
        }



    }
}
