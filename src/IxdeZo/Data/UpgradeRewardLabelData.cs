namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the upgrade reward text table: up to five reward texts of an upgrade level.
    /// </summary>
    [System.Serializable]
    public class UpgradeRewardLabelData
    {
        public int level; // unique
        public string Label1; // an empty label is left out
        public string Label2;
        public string Label3;
        public string Label4;
        public string Label5;
    }
}
