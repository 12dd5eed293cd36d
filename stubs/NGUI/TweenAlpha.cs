// Stand-in for NGUI's TweenAlpha: fades its object's widget from the alpha "from" to "to".
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Sample(float value)
    {
        var widget = GetComponent<UIWidget>();
        if (widget != null) widget.color.a = from * (1f - value) + to * value;
    }
}
