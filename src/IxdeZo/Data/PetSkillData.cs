namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the pet skill table.
    /// </summary>
    [System.Serializable]
    public class PetSkillData
    {
    }
}
