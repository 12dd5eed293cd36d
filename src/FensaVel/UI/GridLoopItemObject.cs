using UnityEngine;

namespace FensaVel.UI
{
    /// <summary>
    /// One cell view of a GridLoopScrollView and the grid place whose data item it shows now.
    /// </summary>
    public class GridLoopItemObject
    {
        public GameObject Widget;

        public GridLoopScrollView.GridIndex Index;
    }
}
