using IxdeZo.Data;
using UnityEngine;
using FensaVel.UI;

namespace IxdeZo.UI
{
    /// <summary>
    /// A pet's head on an account's info: the pet's icon and level, or an empty slot for null.
    /// </summary>
    public class AccountPetHeadHelper : MonoBehaviour
    {
        public void Refresh(PetInfo pet)
        {
            UISprite icon = MMUIHelper.FindDeepChild<UISprite>(gameObject, "icon");
            UILabel level = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_level");
            icon.gameObject.SetActive(pet != null);
            level.gameObject.SetActive(pet != null);
            if (pet != null)
            {
                icon.spriteName = PetUIUtil.GetPetIconName(pet);
                level.text = pet.CurrentLevel.ToString();
            }
        }
    }
}
