using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// A page of the pet cultivate window's detail part for one tab: it shows the pet it is given;
    /// its btn_rankUp opens the pet's rank-up popup, btn_petDetail the pet's detail popup (its
    /// star-up) and btn_skillUp raises the pet's skill.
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
            Transform btn_petDetail = FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "btn_petDetail");
            if (btn_petDetail != null)
            {
                UIEventListener.Get(btn_petDetail.gameObject).onClick = delegate
                {
                    FensaVel.UI.MMUIManager.Instance.OpenWindow("PetDetailPopup", FensaVel.UI.MMUIHelper.Hash("PetInfo", ThePet));
                };
            }
            Transform btn_skillUp = FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "btn_skillUp");
            if (btn_skillUp != null)
            {
                UIEventListener.Get(btn_skillUp.gameObject).onClick = delegate { PetManager.Instance.PetSkillUp(ThePet); };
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
