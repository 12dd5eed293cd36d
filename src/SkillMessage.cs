/// <summary>
/// A skill cast or skill hit to be computed; the battle system's, only named here.
/// </summary>
public class SkillMessage
{
}
