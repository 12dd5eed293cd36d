using FensaVel.UI;
using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// One battle attribute line of an equipment view: the attribute and its value.
    /// </summary>
    public class BaseAttriUI : MonoBehaviour
    {
        public void SetAttri(SLAttri type, float value)
        {
            MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_attri").text = type + " +" + value;
        }

        public void SetDepth(int depth)
        {
            MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_attri").depth = depth;
        }
    }
}
