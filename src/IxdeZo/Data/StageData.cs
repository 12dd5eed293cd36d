namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the stage table: its monsters, its boss and what a clear pays.
    /// </summary>
    [System.Serializable]
    public class StageData
    {
        public int ID;
        public string Name;
        public int MonLevel;
        public int MonsterId;
        public int BossId;
        public string BossIconName;
        public bool IsBossStage;
        public float ClearExpBonus;
        public float ClearGoldBonus;
        public int BossDropMetalNum;
        public int BossDropGeniusId;
        public int EDropLevel;
        public int DropRewardID1;
        public int DropRewardID2;
        public int DropRewardID3;
    }
}
