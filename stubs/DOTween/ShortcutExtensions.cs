// Stand-in for DOTween's shortcuts (DG.Tweening): the DO* methods on Unity objects that the game calls.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>Moves the transform's local x to endValue in duration seconds; snapping keeps it on whole units.</summary>
        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new Tween(target, () => target.localPosition.x, x =>
            {
                var p = target.localPosition;
                target.localPosition = new Vector3(snapping ? (float)Math.Round(x) : x, p.y, p.z);
            }, endValue, duration);
        }
    }
}
