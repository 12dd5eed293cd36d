using UnityEngine;

namespace FensaVel.UI
{
    /// <summary>
    /// Draws the renderers of its object just in front of or behind a widget (m_target).
    /// </summary>
    public class RenderQueueModifier : MonoBehaviour
    {
        public enum RenderType
        {
            FRONT,
            BACK,
        }

        public UIWidget m_target;
        public RenderType m_type = RenderType.FRONT;
    }
}
