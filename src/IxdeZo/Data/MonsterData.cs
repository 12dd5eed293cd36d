namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the monster table.
    /// </summary>
    [System.Serializable]
    public class MonsterData
    {
    }
}
