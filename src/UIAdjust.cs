using UnityEngine;

/// <summary>
/// Fits a view that it sits on to the screen's shape. The views here are laid out for the one
/// screen that the Player has, so there is nothing to move.
/// </summary>
public class UIAdjust : MonoBehaviour
{
    public void Adjust()
    {
    }
}
