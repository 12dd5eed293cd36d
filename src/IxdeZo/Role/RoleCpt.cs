namespace IxdeZo.Role
{
    /// <summary>
    /// The component that controls a role in battle; the battle system's, only named here.
    /// </summary>
    public class RoleCpt
    {
    }
}
