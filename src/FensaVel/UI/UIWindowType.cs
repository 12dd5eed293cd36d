/*
 * Window categories, numbered 0 to 2 in declaration order.
 */
using UnityEngine;
using FensaVel.UI;

namespace FensaVel.UI
{
    public enum UIWindowType
    {
        Normal,
        Fixed,
        PopUp,
    }
}
