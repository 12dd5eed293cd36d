// Stand-in for NGUI's UITweener: the base of the tweens, run over frames while enabled.
using System.Collections.Generic;
using UnityEngine;

/// <summary>While enabled it advances by Time.deltaTime, shaped by animationCurve, and at an end runs onFinished and sends callWhenFinished.</summary>
public abstract class UITweener : MonoBehaviour
{
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public float duration = 1f;

    /// <summary>The message that the tween's object receives at an end.</summary>
    public string callWhenFinished;

    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float mFactor;
    private bool mForward = true;

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    /// <summary>Goes back to the start of the direction that it plays in, and applies it there.</summary>
    public void ResetToBeginning()
    {
        mFactor = mForward ? 0f : 1f;
        Sample(animationCurve != null ? animationCurve.Evaluate(mFactor) : mFactor);
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        onFinished.Clear();
        AddOnFinished(del);
    }

    public void AddOnFinished(EventDelegate.Callback del) { onFinished.Add(new EventDelegate(del)); }
    public void AddOnFinished(EventDelegate del) { onFinished.Add(del); }

    private void Play(bool forward)
    {
        mForward = forward;
        enabled = true;
    }

    private void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        mFactor = Mathf.Clamp01(mFactor + (mForward ? step : -step));
        Sample(animationCurve != null ? animationCurve.Evaluate(mFactor) : mFactor);
        if (mForward ? mFactor < 1f : mFactor > 0f) return;

        enabled = false;
        EventDelegate.Execute(onFinished);
        if (!string.IsNullOrEmpty(callWhenFinished))
            gameObject.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Applies the tween at that point of its curve (0 is from, 1 is to).</summary>
    protected abstract void Sample(float value);
}
