// Stand-in for NGUI's UIScrollView: the panel that scrolls its content by moving; nothing is dragged here.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    /// <summary>While on, the panel's local position stays between minPosition and maxPosition.</summary>
    public bool enableEdgeLimit;
    public Vector3 minPosition;
    public Vector3 maxPosition;

    private Vector3 mStart;

    private void Awake() { mStart = transform.localPosition; }

    /// <summary>Scrolls back to the start: the panel's place when it was made.</summary>
    public void ResetPosition() { transform.localPosition = mStart; }

    private void LateUpdate()
    {
        if (!enableEdgeLimit) return;
        var p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Clamp(p.x, minPosition.x, maxPosition.x),
            Mathf.Clamp(p.y, minPosition.y, maxPosition.y), Mathf.Clamp(p.z, minPosition.z, maxPosition.z));
    }
}
