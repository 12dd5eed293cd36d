using com.u3d.bases.debug;
using UnityEngine;
using FensaVel.UI;
using FensaVel.UISerializeState;

namespace FensaVel.UI
{
    public enum UIWindowType
    {
        /// <summary>
        /// Normal is zero, so unset window types default to Normal.
        /// </summary>
        Normal,
        Fixed,
        PopUp,
    }
}
