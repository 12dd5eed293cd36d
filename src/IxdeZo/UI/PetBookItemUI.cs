using FensaVel.UI;
using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// A card of the pet window's dictionary: the pet's icon, frame, name and fragments against
    /// its next star; a tap opens the pet's detail popup.
    /// </summary>
    public class PetBookItemUI : MonoBehaviour
    {
        private UISprite petIcon;
        private UISprite frame;
        private UILabel label_name;
        private UILabel label_fill;
        private PetInfo thePet;

        void Awake()
        {
            petIcon = MMUIHelper.FindDeepChild<UISprite>(gameObject, "petIcon");
            frame = MMUIHelper.FindDeepChild<UISprite>(gameObject, "frame");
            label_name = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_name");
            label_fill = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_fill");
            UIEventListener.Get(gameObject).onClick = delegate
            {
                MMUIManager.Instance.OpenWindow("PetDetailPopup", MMUIHelper.Hash("PetInfo", thePet));
            };
        }

        public void SetPet(PetInfo pet)
        {
            thePet = pet;
            name = "petBook_" + pet.PetID;
            petIcon.spriteName = PetUIUtil.GetPetIconName(pet);
            frame.spriteName = PetUIUtil.GetPetFrameName(pet);
            label_name.text = pet.LocalName;
            label_fill.text = PetManager.Instance.PetFragDic[pet] + "/" + pet.NextStarUnlockNum;
        }
    }
}
