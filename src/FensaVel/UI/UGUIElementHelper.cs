using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using DG.Tweening;
using com.u3d.bases.debug;
using DG.Tweening.Plugins.Options;
using FensaVel;
using FensaVel.UI;

namespace FensaVel.UI
{
    public enum ModelPos
    {
        Back,
        Front,
    }

    /// <summary>
    /// Order is the reverse of ModelPos: here Front is 0, there Back is.
    /// </summary>
    public enum SpineRenderPos
    {
        Front,
        Back,
    }
}
