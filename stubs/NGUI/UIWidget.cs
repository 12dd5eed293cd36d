// Stand-in for NGUI's UIWidget: the base of what the screen shows. Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int height = 100;
    public int width = 100;
    /// <summary>The drawing order among the widgets of a panel.</summary>
    public int depth;
    /// <summary>The point of the widget that its position places.</summary>
    public Pivot pivot = Pivot.Center;

    public enum Pivot
    {
        Center,
    }
}
