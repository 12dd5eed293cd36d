namespace IxdeZo.Data
{
    /// <summary>
    /// A pet's skill: its name, effect and kind are keys of the localization tables.
    /// </summary>
    public class PetSkillInfo
    {
        public string Name;
        public string Des;
        public string Type;
        public int CurLevel = 1;

        public string LocalName { get { return LocalizationHelper.FormatString(Name); } }
        public string LocalDes { get { return LocalizationHelper.FormatString(Des); } }
        public string LocalType { get { return LocalizationHelper.FormatString(Type); } }

        public PetSkillInfo GetCopy()
        {
            return (PetSkillInfo)MemberwiseClone();
        }
    }
}
