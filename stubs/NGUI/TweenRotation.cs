// Stand-in for NGUI's TweenRotation: turns its object's local rotation from the Euler angles "from" to "to".
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float value)
    {
        transform.localRotation = Quaternion.Euler(from * (1f - value) + to * value);
    }
}
