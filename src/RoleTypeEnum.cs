/// <summary>
/// Which side a role is on; the battle system's, only named here.
/// </summary>
public enum RoleTypeEnum
{
}
