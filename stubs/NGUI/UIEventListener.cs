// Stand-in for NGUI's UIEventListener: per-object event delegates; a tap arrives as the message OnClick.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;

    /// <summary>Set by the game for a press and release; the Player only taps, so nothing presses here.</summary>
    public BoolDelegate onPress;

    private void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }

    /// <summary>The listener on that object, added if it has none.</summary>
    public static UIEventListener Get(GameObject go)
    {
        var listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}
