namespace FensaVel.Guider
{
    /// <summary>
    /// One row of the event guide table: the guide that runs when the event EventKey is cast on the
    /// channel EventType ("Stage", "Data" ...); StepList is its steps' StepIds, comma separated.
    /// </summary>
    [System.Serializable]
    public class EventTriggerGuiderData
    {
        public int GuiderId;
        public int Priority;
        public string EventType;
        public string EventKey;
        public string Tag;
        public string StepList;
    }
}
