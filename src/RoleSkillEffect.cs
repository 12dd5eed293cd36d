/// <summary>
/// The effect kind of a skill; the battle system's, only named here.
/// </summary>
public enum RoleSkillEffect
{
    Gem_StarFall,
}
