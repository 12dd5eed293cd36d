/*
 * Eight directions, four straight then four diagonal, numbered 0 to 7.
 */
using UnityEngine;
using FensaVel;

namespace UHUD
{
    public enum UGuidance
    {
        Up,
        Down,
        Left,
        Right,
        LeftUp,
        RightUp,
        LeftDown,
        RightDown,
    }
}
