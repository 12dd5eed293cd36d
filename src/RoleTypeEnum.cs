/// <summary>
/// Which side a role is on: the hero's or its enemies'.
/// </summary>
public enum RoleTypeEnum
{
    Hero,
    Enemy,
}
