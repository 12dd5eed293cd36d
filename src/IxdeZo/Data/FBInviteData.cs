namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the Facebook invite reward table.
    /// </summary>
    [System.Serializable]
    public class FBInviteData
    {
    }
}
