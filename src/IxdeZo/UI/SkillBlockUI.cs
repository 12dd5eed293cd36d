using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// A skill slot on a hero's battle setup: the skill's icon and level, or an empty slot for null.
    /// </summary>
    public class SkillBlockUI : MonoBehaviour
    {
        public void Init(SkillInfo skill)
        {
            UISprite icon = MMUIHelper.FindDeepChild<UISprite>(gameObject, "skillIcon");
            UILabel level = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_level");
            icon.gameObject.SetActive(skill != null);
            level.gameObject.SetActive(skill != null);
            if (skill != null)
            {
                icon.spriteName = SkillUIUtil.GetSkillIconSprite(skill);
                level.text = skill.CurrentLevel.ToString();
            }
        }
    }
}
