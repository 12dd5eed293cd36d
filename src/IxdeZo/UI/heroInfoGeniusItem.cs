using IxdeZo.Data;
using UnityEngine;
using FensaVel.UI;

namespace IxdeZo.UI
{
    /// <summary>
    /// A genius on a hero's info: its icon, its quality frame and its level.
    /// </summary>
    public class heroInfoGeniusItem : MonoBehaviour
    {
        public void RefreshUI(GeniusInfo genius)
        {
            if (genius == null)
            {
                return;
            }
            GetComponent<UISprite>().spriteName = GeniusUIUtil.GetGeniusIconSprite(genius);
            MMUIHelper.FindDeepChild<UISprite>(gameObject, "frame").spriteName = GeniusUIUtil.GetGeniusFrameSprite(genius);
            MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_level").text = genius.CurLevel.ToString();
        }
    }
}
