namespace FensaVel.UI
{
    /// <summary>
    /// One data item of a recycling list. Windows derive their own items from it and read them back
    /// in the list's init callback.
    /// </summary>
    public class LoopItemData
    {
    }
}
