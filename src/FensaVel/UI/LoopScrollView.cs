using System.Collections.Generic;
using UnityEngine;

namespace FensaVel.UI
{
    /// <summary>
    /// A vertical list that shows many data items through a few item views. It sits on the scroll
    /// view's panel: scrolling moves this object up, and the views that leave the top are moved below
    /// the last one and given the next data items, each through the window's init callback.
    /// </summary>
    public class LoopScrollView : MonoBehaviour
    {
        public delegate void ItemInitDelegate(LoopItemObject item, LoopItemData data);

        /// <summary>The item view that each data item is shown through.</summary>
        public GameObject itemPrefab;

        /// <summary>The distance between two items along the list.</summary>
        public float itemSize = 100f;

        /// <summary>How many item views the list makes: the items that fit in its panel, and one more.</summary>
        public int viewCount = 8;

        public Vector3 CachedMinPos;
        public Vector3 CachedMaxPos;

        private readonly List<LoopItemObject> _views = new List<LoopItemObject>();
        private List<LoopItemData> _datas = new List<LoopItemData>();
        private ItemInitDelegate _init;
        private Vector3 _origin;
        private bool _hasOrigin;
        private int _first;

        /// <summary>
        /// Fills the list with these data items. With resetPosition the list goes back to its first
        /// item; without it, it keeps its place as far as the new items reach.
        /// </summary>
        public void CommonInitOrReset(List<LoopItemData> datas, ItemInitDelegate init, bool resetPosition = true)
        {
            if (!_hasOrigin)
            {
                _origin = transform.localPosition;
                _hasOrigin = true;
            }
            _datas = datas ?? new List<LoopItemData>();
            _init = init;
            if (resetPosition)
            {
                transform.localPosition = _origin;
            }
            int count = System.Math.Min(viewCount, _datas.Count);
            while (_views.Count < count)
            {
                GameObject go = Instantiate<GameObject>(itemPrefab, transform);
                go.name = itemPrefab.name + _views.Count;
                _views.Add(new LoopItemObject { widget = go });
            }
            for (int i = 0; i < _views.Count; i++)
            {
                _views[i].DataIndex = -1;
                _views[i].widget.SetActive(i < count);
            }
            Bind(FirstVisible());
        }

        /// <summary>
        /// Scrolls so that the data item at this index is at the top, moved on by offset.
        /// </summary>
        public void FocusOn(int index, int offset)
        {
            transform.localPosition = new Vector3(_origin.x, _origin.y + index * itemSize + offset, _origin.z);
            Bind(FirstVisible());
        }

        private void LateUpdate()
        {
            if (_hasOrigin && FirstVisible() != _first)
            {
                Bind(FirstVisible());
            }
        }

        private int FirstVisible()
        {
            int first = (int)System.Math.Floor((transform.localPosition.y - _origin.y) / itemSize);
            return System.Math.Max(0, System.Math.Min(first, _datas.Count - viewCount));
        }

        // View slot (index % views) always shows data item index, so a view is reinitialized only
        // when the data item that it shows changes.
        private void Bind(int first)
        {
            _first = first;
            int count = System.Math.Min(viewCount, _datas.Count);
            for (int index = first; index < first + count; index++)
            {
                LoopItemObject view = _views[index % count];
                view.widget.transform.localPosition = new Vector3(0f, -index * itemSize, 0f);
                if (view.DataIndex != index)
                {
                    view.DataIndex = index;
                    if (_init != null)
                    {
                        _init(view, _datas[index]);
                    }
                }
            }
        }
    }
}
