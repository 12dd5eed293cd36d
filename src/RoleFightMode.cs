/// <summary>
/// How a role fights; the battle system's, only named here.
/// </summary>
public enum RoleFightMode
{
}
