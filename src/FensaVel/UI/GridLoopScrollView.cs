using System.Collections.Generic;
using UnityEngine;

namespace FensaVel.UI
{
    /// <summary>
    /// A vertical grid of MaxColumn columns that shows its data items, each at its grid place, through
    /// the cell views of the rows in sight. Scrolling moves this object up; a cell view whose row
    /// leaves the sight is handed to the remove callback and shows a place of a row coming in.
    /// </summary>
    public class GridLoopScrollView : MonoBehaviour
    {
        public struct GridIndex
        {
            public int X;
            public int Y;

            public GridIndex(int x, int y)
            {
                X = x;
                Y = y;
            }
        }

        public delegate void GridItemDelegate(GridLoopItemObject item, LoopItemData data);

        public GameObject itemPrefab;
        public int MaxColumn = 5;
        public float cellWidth = 100f;
        public float cellHeight = 100f;

        /// <summary>How many rows of cell views the grid makes: the rows in sight, and one more.</summary>
        public int viewRows = 5;

        private readonly List<GridLoopItemObject> _shown = new List<GridLoopItemObject>();
        private readonly Stack<GameObject> _free = new Stack<GameObject>();
        private Dictionary<GridIndex, LoopItemData> _datas = new Dictionary<GridIndex, LoopItemData>();
        private GridItemDelegate _init;
        private GridItemDelegate _remove;
        private Vector3 _origin;
        private bool _hasOrigin;
        private int _firstRow;

        /// <summary>
        /// Shows these data items at their places, from the first row. The views of the items shown
        /// before go to the remove callback first.
        /// </summary>
        public void InitOrReset(Dictionary<GridIndex, LoopItemData> datas, GridItemDelegate init, GridItemDelegate remove)
        {
            if (!_hasOrigin)
            {
                _origin = transform.localPosition;
                _hasOrigin = true;
            }
            foreach (GridLoopItemObject item in _shown.ToArray())
            {
                Release(item);
            }
            _datas = datas ?? new Dictionary<GridIndex, LoopItemData>();
            _init = init;
            _remove = remove;
            transform.localPosition = _origin;
            Show(0);
        }

        private void LateUpdate()
        {
            if (_hasOrigin && FirstRow() != _firstRow)
            {
                Show(FirstRow());
            }
        }

        private int FirstRow()
        {
            return System.Math.Max(0, (int)System.Math.Floor((transform.localPosition.y - _origin.y) / cellHeight));
        }

        private void Show(int firstRow)
        {
            _firstRow = firstRow;
            foreach (GridLoopItemObject item in _shown.ToArray())
            {
                if (item.Index.Y < firstRow || item.Index.Y >= firstRow + viewRows)
                {
                    Release(item);
                }
            }
            foreach (KeyValuePair<GridIndex, LoopItemData> pair in _datas)
            {
                if (pair.Key.Y < firstRow || pair.Key.Y >= firstRow + viewRows || _shown.Exists(s => s.Index.Equals(pair.Key)))
                {
                    continue;
                }
                GameObject widget = _free.Count > 0 ? _free.Pop() : Instantiate<GameObject>(itemPrefab, transform);
                widget.SetActive(true);
                widget.name = itemPrefab.name + "_" + pair.Key.X + "_" + pair.Key.Y;
                widget.transform.localPosition = new Vector3(pair.Key.X * cellWidth, -pair.Key.Y * cellHeight, 0f);
                var item = new GridLoopItemObject { Widget = widget, Index = pair.Key };
                _shown.Add(item);
                if (_init != null)
                {
                    _init(item, pair.Value);
                }
            }
        }

        private void Release(GridLoopItemObject item)
        {
            _shown.Remove(item);
            if (_remove != null)
            {
                _remove(item, _datas[item.Index]);
            }
            item.Widget.SetActive(false);
            _free.Push(item.Widget);
        }
    }
}
