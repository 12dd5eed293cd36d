// Stand-in for NGUI's UIPanel: groups widgets; depth and sortingOrder decide what is drawn above what.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public int depth;
    public int sortingOrder;
}
