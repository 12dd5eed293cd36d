/// <summary>
/// The damage kind of a role; the battle system's, only named here.
/// </summary>
public enum DamageType
{
    PhysicalDamage,
    MagicDamage
}
