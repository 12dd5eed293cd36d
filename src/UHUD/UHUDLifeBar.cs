using IxdeZo.Role;
using UnityEngine;

namespace UHUD
{
    /// <summary>
    /// The bars over the roles: NewSkillProgressBar makes a role's cast bar, kept over the role.
    /// </summary>
    public class UHUDLifeBar : MonoSingleton<UHUDLifeBar>
    {
        public USkillProgressBar NewSkillProgressBar(RoleCpt role)
        {
            USkillProgressBar bar = new GameObject("SkillProgressBar_" + role.name).AddComponent<USkillProgressBar>();
            bar.transform.SetParent(transform);
            bar.transform.position = role.HeadPos.position;
            bar.Bar = new GameObject("Bar").AddComponent<UISprite>();
            bar.Bar.transform.SetParent(bar.transform);
            bar.Text = new GameObject("Text").AddComponent<UILabel>();
            bar.Text.transform.SetParent(bar.transform);
            return bar;
        }
    }
}
