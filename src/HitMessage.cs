using IxdeZo.Role;

/// <summary>
/// A normal attack of one role on another, for the battle logic to compute.
/// </summary>
public class HitMessage
{
    public RoleCpt From;
    public RoleCpt To;

    public HitMessage(RoleCpt from, RoleCpt to)
    {
        From = from;
        To = to;
    }
}
