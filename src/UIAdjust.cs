using UnityEngine;

/// <summary>
/// Fits a widget to the screen's shape: a value for a narrow screen (4:3) or for a wide one.
/// </summary>
public class UIAdjust : MonoBehaviour
{
    public void Adjust() { }

    public static float GetAdjustValue(float narrowValue, float wideValue)
    {
        return (float)Screen.width / Screen.height > 1.5f ? wideValue : narrowValue;
    }
}
