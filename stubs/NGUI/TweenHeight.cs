// Stand-in for NGUI's TweenHeight: changes its object's widget height from "from" to "to".
using System;

public class TweenHeight : UITweener
{
    public int from = 100;
    public int to = 100;

    protected override void Sample(float value)
    {
        var widget = GetComponent<UIWidget>();
        if (widget != null) widget.height = (int)Math.Round(from * (1f - value) + to * value);
    }
}
