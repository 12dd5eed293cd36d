namespace IxdeZo.UI
{
    /// <summary>
    /// The hero's own slot and its team mate's in TeamPlayerPopup: a team player row.
    /// </summary>
    public class MyTeamItemUI : TeamPlayerItemInfo
    {
    }
}
