using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// One row of a genius's detail that names where its fragments come from.
    /// </summary>
    public class GeniusTipsItemUI : MonoBehaviour
    {
        public void SetThisGeniusSource(GeniusInfo genius, string source)
        {
            MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_source").text = LocalizationHelper.FormatString(source);
        }
    }
}
