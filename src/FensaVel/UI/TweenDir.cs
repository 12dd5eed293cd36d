/*
 * Two-member enum for a tween axis, with horizontal as 0 and Vertical as 1.
 */
using UnityEngine;
using FensaVel;
using UHUD;
using IxdeZo.UI;
using FensaVel.Guider;
using FensaVel.Helper;
using FensaVel.UI;
using FensaVel;
using FensaVel.UI;

namespace FensaVel.UI
{
    public enum TweenDir
    {
        horizontal,
        Vertical,
    }
}
