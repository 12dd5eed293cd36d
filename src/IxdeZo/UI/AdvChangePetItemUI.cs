/*
 * Drives one row of the companion-swap list. The row shows a pet's icon, frame, name, power and
 * its bonus in one totem slot, plus a button that loads the pet into that slot or unloads it. The
 * button's text and sprite depend on whether TotemManager already lists the pet as placed. A click
 * changes the totem and casts "ChangeTotemPet", which makes AdvChangePetPopupUI rebuild the list
 * and call SetData on every row again.
 */
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;
using XLua;

namespace IxdeZo.UI
{
    [Hotfix]
    [LuaCallCSharp]
    public class AdvChangePetItemUI : MonoBehaviour
    {

        private UISprite _petIcon;
        private UISprite _petFrame;

        private UILabel _label_name;
        private UILabel _label_power;

        private GameObject _btn_loadOrUnload;
        private UILabel _label_load;

        private UILabel _label_bonus;

        /// <summary>
        /// All three are stored by SetData and read by ChangePet, so SetData must run before the
        /// button is clicked.
        /// </summary>
        private PetInfo _petInfo;
        private TotemInfo _totem;
        private int _slotId;

        private void Awake()
        {
            LoadContent();
            UIEventListener.Get(_btn_loadOrUnload).onClick = ChangePet;
        }

        private void LoadContent()
        {
            _petIcon = this.gameObject.FindDeepChild<UISprite>("petIcon");
            _petFrame = this.gameObject.FindDeepChild<UISprite>("frame");

            _label_name = this.gameObject.FindDeepChild<UILabel>("label_name");
            _label_power = this.gameObject.FindDeepChild<UILabel>("label_power");

            _btn_loadOrUnload = this.gameObject.FindDeepChild("btn_loadOrUnload").gameObject;
            _label_load = this.gameObject.FindDeepChild<UILabel>(_btn_loadOrUnload, "label");

            _label_bonus = this.gameObject.FindDeepChild<UILabel>("label_bonus");
        }

        public void SetData(TotemInfo totem, int slotId, PetInfo pet)
        {
            _totem = totem;
            _petInfo = pet;
            _slotId = slotId;

            // With a null pet only the fields are stored, and the widgets keep whatever they last
            // showed.
            if (_petInfo != null)
            {
                _petIcon.spriteName = PetUIUtil.GetPetIconName(_petInfo);
                _petFrame.spriteName = PetUIUtil.GetPetFrameName(_petInfo);
                _label_name.text = _petInfo.LocalName;
                _label_power.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_56", _petInfo.FightPower);
                // The bonus depends on the slot, so the same pet can show different values for
                // different slots.
                _label_bonus.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_57", TotemManager.Instance.GetPetTotemBonus(_petInfo, _slotId));

                // Both sprite fields are set: spriteName shows the change at once, and
                // normalSprite keeps it when the button returns to its normal state.
                if (TotemManager.Instance.InsidePetIdList.Contains(_petInfo.PetID))
                {
                    _label_load.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_58");
                    _btn_loadOrUnload.GetComponent<UIButton>().normalSprite = "6.1_button_1";
                    _btn_loadOrUnload.GetComponent<UISprite>().spriteName = "6.1_button_1";
                }
                else
                {
                    _label_load.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_59");
                    _btn_loadOrUnload.GetComponent<UIButton>().normalSprite = "4.1_button_1_1";
                    _btn_loadOrUnload.GetComponent<UISprite>().spriteName = "4.1_button_1_1";
                }
            }
        }

        private void ChangePet(GameObject btn)
        {
            // Any pet already placed in a totem empties this slot. In the popup list, the only
            // placed pet shown is the one inserted for this slot, so a click here removes the pet
            // from its own slot.
            if (TotemManager.Instance.InsidePetIdList.Contains(_petInfo.PetID))
            {
                _totem.ChangePet(_slotId, null);
            }
            else
            {
                _totem.ChangePet(_slotId, _petInfo);
            }

            MessageManager.Instance.CastEvent("Adventure", "ChangeTotemPet");
        }


        /// <summary>
        /// Carries one row's pet, totem and slot through the loop scroll view to SetData.
        /// </summary>
        public class ChangePetItemData : LoopItemData
        {
            public PetInfo PetData;
            public TotemInfo TotemData;
            public int SlotId;

            public ChangePetItemData(PetInfo petData, TotemInfo totemData, int slotId)
            {
                PetData = petData;
                TotemData = totemData;
                SlotId = slotId;
            }

        }
    }
}
