namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the total sign-in prize table.
    /// </summary>
    [System.Serializable]
    public class TotalSignUpPrizeData
    {
    }
}
