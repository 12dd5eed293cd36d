/*
 * The pet colour popup, which ItemUI opens for item 34 (the dye).
 * It shows the hero's pets one at a time (btn_next); btn_change spends one item 34 to show the
 * pet in gold (PetColorType.Gold), saves the pets and closes. btn_close closes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class PetColorPopup : MMUIBaseWindow
    {
        private const int DyeItemId = 34;

        private GameObject btn_close, btn_next, btn_change;
        private UILabel label_petName, label_color;
        /// <summary>
        /// Position in the pet list. It resets to 0 on each open and is only ever increased by
        /// btn_next, and CurrentPet wraps it by modulo.
        /// </summary>
        private int index;

        public override void LoadContent()
        {
            btn_close = MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject;
            btn_next = MMUIHelper.FindDeepChild(gameObject, "btn_next").gameObject;
            btn_change = MMUIHelper.FindDeepChild(gameObject, "btn_change").gameObject;
            label_petName = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_petName");
            label_color = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_color");
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(btn_close).onClick = delegate { MMUIManager.Instance.CloseWindow("PetColorPopup"); };
            UIEventListener.Get(btn_next).onClick = delegate { index++; RefreshUI(); };
            UIEventListener.Get(btn_change).onClick = ChangeColor;
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            index = 0;
            RefreshUI();
        }

        private PetInfo CurrentPet
        {
            get
            {
                List<PetInfo> pets = User.Me.CurHero.MyPetInfoList;
                // Wraps the index over the list, e.g. 3 pets and index 4 give pets[1]; with no
                // pets this gives null.
                return pets.Count == 0 ? null : pets[index % pets.Count];
            }
        }

        /// <summary>
        /// Redraws only the name, the colour and the change button, from the pet at the current
        /// index.
        /// </summary>
        private void RefreshUI()
        {
            PetInfo pet = CurrentPet;
            // The change button hides when there is no pet or the pet is already gold, so
            // ChangeColor can only be clicked with a current pet.
            btn_change.SetActive(pet != null && pet.ColorType != PetColorType.Gold);
            label_petName.text = pet == null ? string.Empty : pet.LocalName;
            label_color.text = pet == null ? string.Empty : pet.ColorType.ToString();
        }

        private void ChangeColor(GameObject btn)
        {
            // Without at least one dye in the bag, the click does nothing and the popup stays
            // open.
            if (ItemManager.Instance.GetItemNumById(DyeItemId) < 1) return;
            ItemManager.Instance.UseItem(DyeItemId, 1);
            // CurrentPet is read again here, at the same index the label showed.
            CurrentPet.ColorType = PetColorType.Gold;
            List<PetSaveData> saved;
            // The save runs after the colour is set and before the window closes.
            PetManager.Instance.SavePetData(out saved);
            MMUIManager.Instance.CloseWindow("PetColorPopup");
        }
    }
}
