// Stand-in for NGUI's UIGrid: when enabled, it lays out its active children in cells, then switches itself off.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    /// <summary>Cells in a row (or column when vertical) before the next one starts; 0 is no limit.</summary>
    public int maxPerLine;

    private void Update()
    {
        int index = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf) continue;
            int line = maxPerLine > 0 ? index / maxPerLine : 0, cell = maxPerLine > 0 ? index % maxPerLine : index;
            child.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * cell, -cellHeight * line, child.localPosition.z)
                : new Vector3(cellWidth * line, -cellHeight * cell, child.localPosition.z);
            index++;
        }
        enabled = false;
    }
}
