using UnityEngine;

namespace UHUD
{
    /// <summary>
    /// A role's cast bar: how much of the cast is done, and the seconds left.
    /// </summary>
    public class USkillProgressBar : MonoBehaviour
    {
        public UISprite Bar;
        public UILabel Text;
    }
}
