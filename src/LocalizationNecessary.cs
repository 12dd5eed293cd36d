/*
 * Holds two lists of localization rows that LocalizationHelper.InitNecessaryData loads into its
 * fallback table.
 */
using System.Collections.Generic;
using IxdeZo;

public class LocalizationNecessary : MonoSingleton<LocalizationNecessary>
{
	public List<LocalizationData> LocalizationNecessaryData = new List<LocalizationData>();
	public List<LocalizationData> LocalizationPrefabNecessary = new List<LocalizationData>();
}
