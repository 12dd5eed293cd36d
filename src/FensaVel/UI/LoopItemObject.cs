using UnityEngine;

namespace FensaVel.UI
{
    /// <summary>
    /// One item view of a LoopScrollView: the copy of the list's item prefab, and the index of the
    /// data item that it shows now.
    /// </summary>
    public class LoopItemObject
    {
        public GameObject widget;

        public int DataIndex = -1;
    }
}
