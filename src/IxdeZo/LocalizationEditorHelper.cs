/*
 * Editor button that instantiates the LocalData and UniData prefabs from Resources, then loads the
 * language and localized text into LocalizationHelper.
 */
namespace IxdeZo
{
	using com.alriro.lib.core;
	using UnityEngine;

	public class LocalizationEditorHelper : MonoBehaviour
	{
		[Button]
		private void Init()
		{
			GameObject local_LocalData = (GameObject)Instantiate(Resources.Load("LocalData/LocalData"));
			GameObject local_UniData = (GameObject)Instantiate(Resources.Load("LocalData/UniData"));

			Singleton<LocalizationHelper>.Instance.InitNecessaryData();
			Singleton<LocalizationHelper>.Instance.InitLocalData();
		}
	}
}
