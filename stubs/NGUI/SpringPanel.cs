// Stand-in for NGUI's SpringPanel: while enabled, it pulls its panel's local position to target, then switches itself off.
using System;
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public Vector3 target;

    /// <summary>How fast it pulls: the share of the way left that goes in a second grows with it.</summary>
    public float strength = 10f;

    private void Update()
    {
        var p = transform.localPosition;
        var next = p + (target - p) * (1f - (float)Math.Exp(-strength * Time.deltaTime));
        var left = target - next;
        if (left.x * left.x + left.y * left.y + left.z * left.z < 0.0001f)
        {
            next = target;
            enabled = false;
        }
        transform.localPosition = next;
    }
}
