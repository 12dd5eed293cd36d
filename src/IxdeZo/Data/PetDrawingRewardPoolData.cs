namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the pet drawing reward pool table.
    /// </summary>
    [System.Serializable]
    public class PetDrawingRewardPoolData
    {
    }
}
