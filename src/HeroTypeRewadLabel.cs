using System;
using IxdeZo.Data;

/// <summary>
/// One hero class's upgrade title at one upgrade level: its nickname, reward text and reward skill.
/// </summary>
public class HeroTypeRewadLabel
{
    public HeroType TheHeroType;
    public int Level;
    public string NickName;
    public string Label1;
    // Null when the level gives no skill.
    public SkillInfo RewardSkill;

    public HeroTypeRewadLabel(UpgradeHeroTypeRewardData data)
    {
        TheHeroType = (HeroType)Enum.Parse(typeof(HeroType), data.HeroType);
        Level = data.Level;
        NickName = data.NickName;
        Label1 = data.Label1;
        SkillData skillData = MonoSingleton<LocalData>.Instance.SkillDataList.Find(s => s.ID == data.RewardSkillID);
        if (skillData != null)
        {
            RewardSkill = new SkillInfo(skillData);
        }
    }
}
