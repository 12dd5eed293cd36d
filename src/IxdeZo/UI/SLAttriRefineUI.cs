using FensaVel.UI;
using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// One attribute line of the refine window: the attribute with its value now and after the step,
    /// or (at the full limit) its value alone.
    /// </summary>
    public class SLAttriRefineUI : MonoBehaviour
    {
        public void SetSLAttri(SLAttri type, int curValue, int nextValue)
        {
            MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_attri").text = type + " " + curValue + " > " + nextValue;
        }

        public void SetFullAttri(SLAttri type, int value)
        {
            MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_attri").text = type + " " + value;
        }
    }
}
