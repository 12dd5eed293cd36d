namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the jewel skill table.
    /// </summary>
    [System.Serializable]
    public class JewelSkillData
    {
    }
}
