using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using com.game.data;
using com.game.Public.Message;
using com.game.Public.HUD;
using FensaVel.UISys;
using FensaVel;
using com.u3d.bases.debug;
using DG.Tweening.Core;

namespace UHUD
{
    public enum UGuidance
    {
        /// <summary>
        /// Straight directions come first as 0-3, then diagonals as 4-7.
        /// </summary>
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
