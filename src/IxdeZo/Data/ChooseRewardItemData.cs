namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the choose-reward item table.
    /// </summary>
    [System.Serializable]
    public class ChooseRewardItemData
    {
    }
}
