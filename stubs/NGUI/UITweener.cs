// Stand-in for NGUI's UITweener: the base of the tweens, run over frames while enabled.
using UnityEngine;

/// <summary>While enabled it advances by Time.deltaTime, shaped by animationCurve, and sends callWhenFinished at an end.</summary>
public abstract class UITweener : MonoBehaviour
{
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public float duration = 1f;

    /// <summary>The message that the tween's object receives at an end.</summary>
    public string callWhenFinished;

    private float mFactor;
    private bool mForward = true;

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }
    public void ResetToBeginning() { mFactor = mForward ? 0f : 1f; Sample(mFactor); }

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
        if (!string.IsNullOrEmpty(callWhenFinished))
            gameObject.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Applies the tween at that point of its curve (0 is from, 1 is to).</summary>
    protected abstract void Sample(float value);
}
