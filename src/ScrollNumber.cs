using UnityEngine;

/// <summary>
/// A label's number that counts from one value to another over a time.
/// </summary>
public class ScrollNumber : MonoBehaviour
{
    private float from;
    private float to;
    private float duration;
    private float elapsed;

    public void ScrollTo(float fromValue, float toValue, float time)
    {
        from = fromValue;
        to = toValue;
        duration = time;
        elapsed = 0f;
        GetComponent<UILabel>().text = ((int)from).ToString();
    }

    void Update()
    {
        if (elapsed >= duration)
        {
            return;
        }
        elapsed += Time.deltaTime;
        GetComponent<UILabel>().text = ((int)(from + (to - from) * Mathf.Clamp01(elapsed / duration))).ToString();
    }
}
