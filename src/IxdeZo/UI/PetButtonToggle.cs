using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// A tab of the pet cultivate window: the page type it shows, and its "chosen" look.
    /// </summary>
    public class PetButtonToggle : MonoBehaviour
    {
        public PageType TheButtonType;
        [SerializeField]
        private GameObject chosen;

        public void SetActive(bool isChosen)
        {
            chosen.SetActive(isChosen);
        }
    }
}
