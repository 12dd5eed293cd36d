/*
 * Front and back enums in opposite order, so Front is 1 in ModelPos but 0 in SpineRenderPos.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using FensaVel;
using FensaVel.UI;

namespace FensaVel.UI
{
    public enum ModelPos
    {
        Back,
        Front,
    }

    public enum SpineRenderPos
    {
        Front,
        Back,
    }
}
