namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the monster skill table.
    /// </summary>
    [System.Serializable]
    public class MonsterSkillData
    {
    }
}
