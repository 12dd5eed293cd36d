namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the achievement table: an achievement task (rows may repeat an ID).
    /// </summary>
    [System.Serializable]
    public class AchievementTaskData
    {
        public int ID; // achievements run from 1 without gaps
    }
}
