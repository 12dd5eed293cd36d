namespace IxdeZo.Skill
{
    /// <summary>
    /// A skill of a role in battle; the battle system's, only named here.
    /// </summary>
    public class RoleSkillData
    {
    }
}
