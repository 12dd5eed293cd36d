/*
 * Two-value enum with Up pinned to 0 and Down to 1.
 */
using UnityEngine;
using FensaVel.UI;
using UHUD;
using FensaVel;

namespace FensaVel.Helper
{
    public enum CounterTypeEnum
    {
        Up = 0,
        Down = 1
    }
}
