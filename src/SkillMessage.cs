using IxdeZo.Role;
using IxdeZo.Skill;

/// <summary>
/// A skill that a role casts at another, for the battle logic to compute.
/// </summary>
public class SkillMessage
{
    public string Name;
    public RoleCpt From;
    public RoleCpt To;
    public RoleSkillData Skill;
    public float Delay;

    public SkillMessage(string name, RoleCpt from, RoleCpt to, RoleSkillData skill, float delay)
    {
        Name = name;
        From = from;
        To = to;
        Skill = skill;
        Delay = delay;
    }
}
