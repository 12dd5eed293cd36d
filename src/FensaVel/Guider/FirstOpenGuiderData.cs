namespace FensaVel.Guider
{
    /// <summary>
    /// One row of the first-open guide table: the guide that runs when its window (WindowName) is
    /// first opened; StepList is its steps' StepIds, comma separated.
    /// </summary>
    [System.Serializable]
    public class FirstOpenGuiderData
    {
        public int GuiderId;
        public int Priority;
        public string WindowName;
        public string Tag;
        public string StepList;
    }
}
