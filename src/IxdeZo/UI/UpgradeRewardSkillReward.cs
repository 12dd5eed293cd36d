using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// The skill that an upgrade gives, on the upgrade popup's intro page: its icon and name.
    /// </summary>
    public class UpgradeRewardSkillReward : MonoBehaviour
    {
        public void SetSkillInfo(SkillInfo skill)
        {
            MMUIHelper.FindDeepChild<UISprite>(gameObject, "skillIcon").spriteName = SkillUIUtil.GetSkillIconSprite(skill);
            MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_skillName").text = skill.LocalName;
        }
    }
}
