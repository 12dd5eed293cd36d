using UnityEngine;

namespace FensaVel.UI
{
    /// <summary>
    /// Sits on an effect and draws it in the render order of the target widget; nothing is drawn
    /// here.
    /// </summary>
    public class RenderQueueModifier : MonoBehaviour
    {
        public UIWidget m_target;
    }
}
