namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the sign-in prize table.
    /// </summary>
    [System.Serializable]
    public class SignUpPrizeData
    {
    }
}
