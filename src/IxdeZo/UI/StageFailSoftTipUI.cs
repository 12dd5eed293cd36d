/*
 * Tip panel that hides its own GameObject when the confirm button, which is assigned in the
 * Inspector, is clicked.
 */
namespace IxdeZo.UI
{
    using UnityEngine;

    public class StageFailSoftTipUI : MonoBehaviour
    {
        [SerializeField]
        private GameObject btn_confirm;

        #region Unity Methods

        private void Awake()
        {
            UIEventListener.Get(btn_confirm).onClick = Close;
        }

        private void Close(GameObject button)
        {
            gameObject.SetActive(false);
        }

        #endregion
    }
}
