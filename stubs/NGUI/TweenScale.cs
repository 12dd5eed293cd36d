// Stand-in for NGUI's TweenScale: scales its object's local scale from "from" to "to".
using UnityEngine;

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float value)
    {
        transform.localScale = from * (1f - value) + to * value;
    }
}
