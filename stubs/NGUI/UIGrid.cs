// Stand-in for NGUI's UIGrid: when enabled, it lays out its active children in a row of cells, then switches itself off.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;

    /// <summary>Lays the children out again at the next frame.</summary>
    public void Reposition()
    {
        enabled = true;
    }

    private void Update()
    {
        int index = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf) continue;
            child.localPosition = new Vector3(cellWidth * index, 0f, child.localPosition.z);
            index++;
        }
        enabled = false;
    }
}
