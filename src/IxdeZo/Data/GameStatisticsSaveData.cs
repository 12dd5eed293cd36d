namespace IxdeZo.Data
{
    /// <summary>
    /// The saved form of GameStatisticsData.
    /// </summary>
    public class GameStatisticsSaveData
    {
        public int MaxStage;

        public float MaxFight;

        public int TotalFastFightNum;

        public int FastFightState;
    }
}
