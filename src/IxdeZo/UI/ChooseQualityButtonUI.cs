using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// A button of the settings' graphics quality: the quality level it chooses, and its "choose"
    /// mark, shown while that level is the current one.
    /// </summary>
    public class ChooseQualityButtonUI : MonoBehaviour
    {
        public int QualityNum;

        public void SetActive()
        {
            FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "choose").gameObject.SetActive(true);
        }

        public void SetFalse()
        {
            FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "choose").gameObject.SetActive(false);
        }
    }
}
