namespace IxdeZo.Data
{
    /// <summary>
    /// A skill that a role's jewels give it in battle (IRoleData.MyJewelSkillList).
    /// </summary>
    public class JewelSkillInfo
    {
    }
}
