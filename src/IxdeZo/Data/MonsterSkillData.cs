namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the monster skill table: the skill's name and summary, keys of the localization
    /// tables.
    /// </summary>
    [System.Serializable]
    public class MonsterSkillData
    {
        public int ID;
        public string Name;
        public string Summary;

        public string LocalName
        {
            get { return LocalizationHelper.FormatString(Name); }
        }

        public string LocalSummary
        {
            get { return LocalizationHelper.FormatString(Summary); }
        }
    }
}
