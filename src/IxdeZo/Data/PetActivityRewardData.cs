namespace IxdeZo.Data
{
    /// <summary>
    /// One row of a pet activity reward table (draw, super draw or wish rewards).
    /// </summary>
    [System.Serializable]
    public class PetActivityRewardData
    {
    }
}
