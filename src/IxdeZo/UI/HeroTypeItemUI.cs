using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// One class button of hero creation: its SelectedMark shows while the class is chosen.
    /// </summary>
    public class HeroTypeItemUI : MonoBehaviour
    {
        public GameObject SelectedMark;

        public void SetState(bool isSelected)
        {
            SelectedMark.SetActive(isSelected);
        }
    }
}
