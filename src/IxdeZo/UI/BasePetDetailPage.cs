using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// A page of the pet cultivate window's detail part for one tab: it shows the pet it is given;
    /// its btn_rankUp opens the pet's rank-up popup.
    /// </summary>
    public class BasePetDetailPage : MonoBehaviour
    {
        public PageType thePageType;
        protected PetInfo ThePet;

        protected virtual void Awake()
        {
            Transform btn_rankUp = FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "btn_rankUp");
            if (btn_rankUp != null)
            {
                UIEventListener.Get(btn_rankUp.gameObject).onClick = delegate
                {
                    FensaVel.UI.MMUIManager.Instance.OpenWindow("PetRankUpPopup", FensaVel.UI.MMUIHelper.Hash("Pet", ThePet));
                };
            }
        }

        public void SetPet(PetInfo pet)
        {
            ThePet = pet;
            RefreshUI();
        }

        public virtual void RefreshUI()
        {
        }
    }
}
