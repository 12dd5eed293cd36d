using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// A page of the pet cultivate window's lower part for one tab: it shows the pet it is given.
    /// </summary>
    public class BasePetItemPage : MonoBehaviour
    {
        public PageType ThePageType;
        protected PetInfo ThePet;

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
