namespace FensaVel.Guider
{
    /// <summary>
    /// One row of the soft guide table: the guide that shows on its page (RelateKeyPage, a window's
    /// name) once the hero's highest stage reaches TriggerStage; StepList is its steps' StepIds,
    /// comma separated.
    /// </summary>
    [System.Serializable]
    public class SoftGuiderData
    {
        public int TriggerStage;
        public int GuiderId;
        public int Priority;
        public string RelateKeyPage;
        public string Tag;
        public string StepList;
    }
}
