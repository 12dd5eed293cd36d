namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the hero skill table: a hero skill.
    /// </summary>
    [System.Serializable]
    public class SkillData
    {
        public int ID;
    }
}
