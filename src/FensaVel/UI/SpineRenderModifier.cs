using UnityEngine;

namespace FensaVel.UI
{
    /// <summary>
    /// Sits on a Spine model and draws it in the render order of the target panel; nothing is
    /// drawn here.
    /// </summary>
    public class SpineRenderModifier : MonoBehaviour
    {
        public UIPanel TargetPanel;
    }
}
