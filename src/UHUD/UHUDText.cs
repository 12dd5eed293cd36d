using UnityEngine;

namespace UHUD
{
    /// <summary>
    /// The scene's floating combat text (the object "UHUDText"): each text is a label over its
    /// target that rises in its direction and is removed after its time.
    /// </summary>
    public class UHUDText : MonoBehaviour
    {
        public void NewText(string text, Transform target, Color color, int fontSize, int rise, float scale, float duration, UGuidance guidance)
        {
            UILabel label = new GameObject("HUDText").AddComponent<UILabel>();
            label.transform.SetParent(transform);
            label.text = text;
            label.color = color;
            label.fontSize = fontSize;
            label.transform.localScale = Vector3.one * scale;
            label.transform.position = target.position + Rise(guidance) * rise;
            Destroy(label.gameObject, duration);
        }

        /// <summary>A buff's name over its target.</summary>
        public void NewBuffText(RoleSkillEffect skill, Transform target, float scale, float duration)
        {
            NewText(skill.ToString(), target, Color.white, 50, 60, scale, duration, UGuidance.Up);
        }

        private static Vector3 Rise(UGuidance guidance)
        {
            float x = guidance == UGuidance.Left || guidance == UGuidance.LeftUp || guidance == UGuidance.LeftDown ? -1f
                : guidance == UGuidance.Right || guidance == UGuidance.RightUp || guidance == UGuidance.RightDown ? 1f : 0f;
            float y = guidance == UGuidance.Down || guidance == UGuidance.LeftDown || guidance == UGuidance.RightDown ? -1f
                : guidance == UGuidance.Left || guidance == UGuidance.Right ? 0f : 1f;
            return new Vector3(x, y, 0f);
        }
    }
}
