namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the sign-in prize table: the prize of one day of the round.
    /// </summary>
    [System.Serializable]
    public class SignUpPrizeData
    {
        public CommonRewardType prizeType;
        public int prizeID;
        public int prizeValue;
    }
}
