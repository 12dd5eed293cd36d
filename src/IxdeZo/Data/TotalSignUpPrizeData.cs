namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the total sign-in prize table: the diamonds of a chest and the sign-ins it needs.
    /// </summary>
    [System.Serializable]
    public class TotalSignUpPrizeData
    {
        public int signUpTimeNeeded;
        public int prizeValue;
    }
}
