// Stand-in for NGUI's UIWidget: the base of what the screen shows. Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int height = 100;
    public int width = 100;
    public int depth;
}
