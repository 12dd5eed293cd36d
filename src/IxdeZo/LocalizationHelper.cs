/*
 * Loads localized strings from rows that hold one key plus Chinese, English and Russian text,
 * indexes them by key, and answers lookups in the current language. InitNecessaryData picks the
 * language from a saved PlayerPrefs value or the system language, then instantiates the
 * LocalizationNecessary prefab and fills a fallback table. InitLocalData fills the main table from
 * the LocalData lists. GetLocalText checks the main table, then the fallback table, and otherwise
 * returns the key itself. Language changes are broadcast through MessageManager as a
 * "ChangeLanguage" event on the "Localization" channel, which UILocalLabel listens for.
 */
namespace IxdeZo
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using IxdeZo.Data;

	/// <summary>
	/// One serializable row, edited as list entries on LocalData and LocalizationNecessary.
	/// </summary>
	[Serializable]
	public class LocalizationData
	{
		public string Key;
		public string Chinese;
		public string English;
		public string Russian;
	}

	public class LocalizationDataInfo
	{
		public string Key;
		/// <summary>
		/// Holds exactly three entries, one per supported language; a row with an empty column
		/// stores that value as is.
		/// </summary>
		public Dictionary<Language, string> DataDic = new Dictionary<Language, string>();

		/// <summary>
		/// A null row throws NullReferenceException on the first line.
		/// </summary>
		public LocalizationDataInfo(LocalizationData localData)
		{
			Key = localData.Key;
			DataDic.Clear();
			DataDic.Add(Language.Chinese, localData.Chinese);
			DataDic.Add(Language.English, localData.English);
			DataDic.Add(Language.Russian, localData.Russian);
		}

		public String GetData(Language lang)
		{
			// For a Language value other than Chinese, English or Russian, the indexer throws
			// KeyNotFoundException.
			return DataDic[lang];
		}
	}

	public class LocalizationHelper : Singleton<LocalizationHelper>
	{
		/// <summary>
		/// Main table keyed by row Key, filled by InitLocalData and emptied by Uninit.
		/// </summary>
		private Dictionary<string, LocalizationDataInfo> _dataList = new Dictionary<string, LocalizationDataInfo>();
		/// <summary>
		/// Fallback table from LocalizationNecessary; Uninit leaves it intact.
		/// </summary>
		private Dictionary<string, LocalizationDataInfo> _necessaryDataList = new Dictionary<string, LocalizationDataInfo>();
		/// <summary>
		/// Set by InitNecessaryData, Uninit, SetLanguage and ChangeLanguage, and read by every
		/// lookup.
		/// </summary>
		private Language _curLanguage;
		public Language CurLanguage { get { return _curLanguage; } }

		public void InitLocalData()
		{
			// List order matters: a key in both LocalizationTaskData and LocalizationServerData
			// resolves to the LocalizationTaskData text, because later duplicates are skipped.
			_dataList.Clear();
			InitializeLocalizationData(MonoSingleton<LocalData>.Instance.LocalizationTaskData);
			InitializeLocalizationData(MonoSingleton<LocalData>.Instance.LocalizationItemData);
			InitializeLocalizationData(MonoSingleton<LocalData>.Instance.LocalizationAdvData);
			InitializeLocalizationData(MonoSingleton<LocalData>.Instance.LocalizationEquipData);
			InitializeLocalizationData(MonoSingleton<LocalData>.Instance.LocalizationJewelData);
			InitializeLocalizationData(MonoSingleton<LocalData>.Instance.LocalizationPetData);
			InitializeLocalizationData(MonoSingleton<LocalData>.Instance.LocalizationMapNameData);
			InitializeLocalizationData(MonoSingleton<LocalData>.Instance.LocalizationSkillData);
			InitializeLocalizationData(MonoSingleton<LocalData>.Instance.LocalizationGeniusData);
			InitializeLocalizationData(MonoSingleton<LocalData>.Instance.LocalizationArtiFashionData);
			InitializeLocalizationData(MonoSingleton<LocalData>.Instance.LocalizationActivityRankData);
			InitializeLocalizationData(MonoSingleton<LocalData>.Instance.LocalizationCSData);
			InitializeLocalizationData(MonoSingleton<LocalData>.Instance.LocalizationCSData_JG);
			InitializeLocalizationData(MonoSingleton<LocalData>.Instance.LocalizationCSData_Old);
			InitializeLocalizationData(MonoSingleton<LocalData>.Instance.LocalizationCSData_Hypnus);
			InitializeLocalizationData(MonoSingleton<LocalData>.Instance.LocalizationPrefabData);
			InitializeLocalizationData(MonoSingleton<LocalData>.Instance.LocalizationPrefabData_Hypnus);
			InitializeLocalizationData(MonoSingleton<LocalData>.Instance.LocalizationServerData);
		}

		public void InitNecessaryData()
		{
			// A saved choice wins over the system language; Enum.Parse throws ArgumentException if
			// the stored string is not a Language name.
			if (PlayerPrefs.HasKey("cur_lan"))
			{
				var cur_lan = PlayerPrefs.GetString("cur_lan");
				MonoSingleton<MMSDKBrige>.Instance.CurrentLanguage = (Language)Enum.Parse(typeof(Language), cur_lan);
			}
			else if (Application.systemLanguage == SystemLanguage.Russian)
			{//默认俄语
				MonoSingleton<MMSDKBrige>.Instance.CurrentLanguage = Language.Russian;
			}
			else
			{//默认英语
				MonoSingleton<MMSDKBrige>.Instance.CurrentLanguage = Language.English;
			}

			// The bridge is set first and then copied here, so both agree until SetLanguage or
			// ChangeLanguage changes only this field.
			_curLanguage = MonoSingleton<MMSDKBrige>.Instance.CurrentLanguage;
			MonoSingleton<MMSDKBrige>.Instance.InitializeLanguage();

			_necessaryDataList.Clear();
			// Each call instantiates another copy of the prefab before
			// MonoSingleton<LocalizationNecessary>.Instance is read below; the returned reference
			// is not kept.
			GameObject local_LocalData = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("LocalData/LocalizationNecessary"));
			InitializeNecessaryLocalizationData(MonoSingleton<LocalizationNecessary>.Instance.LocalizationNecessaryData);
			InitializeNecessaryLocalizationData(MonoSingleton<LocalizationNecessary>.Instance.LocalizationPrefabNecessary);
		}

		/// <summary>
		/// A null list throws; for duplicate keys the first row seen is kept and the later row's
		/// LocalizationDataInfo is discarded.
		/// </summary>
		private void InitializeLocalizationData(List<LocalizationData> dataList)
		{
			for (int i = 0; i < dataList.Count; i++)
			{
				var dataInfo = new LocalizationDataInfo(dataList[i]);
				if (!_dataList.ContainsKey(dataInfo.Key))
				{
					_dataList.Add(dataInfo.Key, dataInfo);
				}
			}
		}

		private void InitializeNecessaryLocalizationData(List<LocalizationData> neceDataList)
		{
			for (int i = 0; i < neceDataList.Count; i++)
			{
				var dataInfo = new LocalizationDataInfo(neceDataList[i]);
				if (!_necessaryDataList.ContainsKey(dataInfo.Key))
				{
					_necessaryDataList.Add(dataInfo.Key, dataInfo);
				}
			}
		}

		/// <summary>
		/// Only the main table is cleared, so keys in the fallback table still resolve after this,
		/// and the language is reset to the bridge's value.
		/// </summary>
		public void Uninit()
		{
			_curLanguage = MonoSingleton<MMSDKBrige>.Instance.CurrentLanguage;
			_dataList.Clear();
		}

		/// <summary>
		/// The main table is checked before the fallback table, so a key present in both returns
		/// the main text; e.g. a key in neither table is logged and returned unchanged, so the UI
		/// shows the raw key.
		/// </summary>
		public string GetLocalText(string key)
		{
			if (_dataList.ContainsKey(key))
			{
				return _dataList[key].GetData(_curLanguage);
			}
			else if (_necessaryDataList.ContainsKey(key))
			{
				return _necessaryDataList[key].GetData(_curLanguage);
			}
			else
			{
				Debug.Log("no such key :" + key);
				return key;
			}
		}

		/// <summary>
		/// Broadcasts even when newLang equals the current language; neither this nor
		/// ChangeLanguage writes PlayerPrefs or the bridge's CurrentLanguage, so a later Uninit
		/// reverts to the bridge's value.
		/// </summary>
		public void SetLanguage(Language newLang)
		{
			_curLanguage = newLang;
			Singleton<MessageManager>.Instance.CastEvent("Localization", "ChangeLanguage");
		}

		/// <summary>
		/// Unlike SetLanguage, this sends no event when the language does not change.
		/// </summary>
		public void ChangeLanguage(Language newLang)
		{
			if (newLang != _curLanguage)
			{
				_curLanguage = newLang;
				Singleton<MessageManager>.Instance.CastEvent("Localization", "ChangeLanguage");
			}
		}

		/// <summary>
		/// No formatting is applied, so braces in the text are returned untouched.
		/// </summary>
		public static string FormatString(string formatTag)
		{
			return Singleton<LocalizationHelper>.Instance.GetLocalText(formatTag);
		}

		/// <summary>
		/// 格式化在地化字符串
		/// </summary>
		/// <param name="formatTag">在地化KEY</param>
		/// <param name="arg0">参数</param>
		/// <example>如果本地化为- empty: &quot;You are {0}.&quot;</example>
		/// <example>LocalizationHelper.FormatString(&quot;empty&quot;, thePresident) 就会得到 &quot;You are Donald Trump.&quot;</example>
		public static string FormatString(string formatTag, object arg0)
		{
			// string.Format throws FormatException if the text references {1} or higher; for a
			// missing key the key itself becomes the format string.
			return string.Format(Singleton<LocalizationHelper>.Instance.GetLocalText(formatTag), arg0);
		}

		/// <summary>
		/// 格式化在地化字符串
		/// </summary>
		/// <param name="formatTag">在地化KEY</param>
		/// <param name="arg0">参数</param>
		/// <param name="arg1">参数</param>
		/// <example>如果本地化为- empty: &quot;You are {0} from {1}.&quot;</example>
		/// <example>LocalizationHelper.FormatString(&quot;empty&quot;, thePresident, usa) 就会得到 &quot;You are Donald Trump from United States.&quot;</example>
		public static string FormatString(string formatTag, object arg0, object arg1)
		{
			return string.Format(Singleton<LocalizationHelper>.Instance.GetLocalText(formatTag), arg0, arg1);
		}

		/// <summary>
		/// 格式化在地化字符串
		/// </summary>
		/// <param name="formatTag">在地化KEY</param>
		/// <param name="arg0">参数</param>
		/// <param name="arg1">参数</param>
		/// <param name="arg2">参数</param>
		/// <example>如果本地化为- empty: &quot;You are {0} rival of {1} who is the {2}.&quot;</example>
		public static string FormatString(string formatTag, object arg0, object arg1, object arg2)
		{
			return string.Format(Singleton<LocalizationHelper>.Instance.GetLocalText(formatTag), arg0, arg1, arg2);
		}

		/// <summary>
		/// 格式化在地化字符串
		/// </summary>
		/// <param name="formatTag">在地化KEY</param>
		/// <param name="args">参数</param>
		public static string FormatString(string formatTag, params object[] args)
		{
			// Arguments beyond the text's placeholders are ignored by string.Format, while too few
			// throw FormatException.
			return string.Format(Singleton<LocalizationHelper>.Instance.GetLocalText(formatTag), args);
		}
	}
}
