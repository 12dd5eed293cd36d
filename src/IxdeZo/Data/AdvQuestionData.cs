namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the adventure question table.
    /// </summary>
    [System.Serializable]
    public class AdvQuestionData
    {
    }
}
