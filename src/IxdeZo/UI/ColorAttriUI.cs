using FensaVel.UI;
using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// One base attribute line (an equipment's colour or its jewels): the attribute and its value.
    /// </summary>
    public class ColorAttriUI : MonoBehaviour
    {
        public void SetAttri(FLAttri type, float value)
        {
            MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_attri").text = type + " +" + value;
        }

        public void SetDepth(int depth)
        {
            MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_attri").depth = depth;
        }
    }
}
