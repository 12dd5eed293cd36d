/*
 * Keeps an NGUI UILabel's text set to the localized string for _uniqueKey. The text is refreshed
 * on enable when the language differs from the last one applied, and on each "ChangeLanguage"
 * event on the "Localization" channel.
 */
namespace IxdeZo
{
	using IxdeZo.Data;
	using System.Collections;
	using UnityEngine;

	[ExecuteInEditMode]
	[RequireComponent(typeof(UILabel))]
	public class UILocalLabel : MonoBehaviour
	{
		[SerializeField]
		private string _uniqueKey;

		private Language _lastLanguage;
		private UILabel _basedOnLabel;

		private void Start()
		{
			// The listener is registered from Start to OnDestroy, so a disabled label still
			// updates its text on events.
			Singleton<MessageManager>.Instance.AddListener(HandleOnLocalizationEvents, "Localization");
		}

		private void OnDestroy()
		{
			Singleton<MessageManager>.Instance.RemoveListener(HandleOnLocalizationEvents, "Localization");
		}

		private void OnEnable()
		{
			if (_basedOnLabel == null)
			{
				_basedOnLabel = GetComponent<UILabel>();
			}

			// _lastLanguage starts at the enum's default value, so if CurLanguage equals that
			// value on first enable, the label keeps its serialized text until a change event
			// arrives.
			if (Singleton<LocalizationHelper>.Instance.CurLanguage != _lastLanguage)
			{
				ReplaceText();
			}
		}

		void HandleOnLocalizationEvents(string key, Hashtable hash)
		{
			if (key == "ChangeLanguage")
			{
				ReplaceText();
			}
		}

		private void ReplaceText()
		{
			_basedOnLabel.text = LocalizationHelper.FormatString(_uniqueKey);
			_lastLanguage = Singleton<LocalizationHelper>.Instance.CurLanguage;
		}
	}
}
