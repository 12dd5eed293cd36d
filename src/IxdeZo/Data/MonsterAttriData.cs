namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the monster attribute table.
    /// </summary>
    [System.Serializable]
    public class MonsterAttriData
    {
    }
}
