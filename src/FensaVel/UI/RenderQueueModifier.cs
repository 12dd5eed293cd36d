using UnityEngine;

namespace FensaVel.UI
{
    /// <summary>
    /// Sits on an effect and draws it in the render order of the target widget, in front of it or
    /// behind it (m_type); nothing is drawn here.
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
