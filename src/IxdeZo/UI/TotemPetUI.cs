/*
 * Shows one pet slot of a totem in exactly one of three states: holding a pet, empty, or locked.
 * SetTotemInfo stores the totem and slot index and calls RefreshUI. RefreshUI clears all three
 * states, then picks one by comparing the totem's level with the slot's unlock level and checking
 * the slot's entry in the totem's pet list. Both the add button and the pet icon open the same
 * change-pet popup with the totem and slot.
 */
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;
using XLua;

namespace IxdeZo.UI
{
    [LuaCallCSharp, XLua.Hotfix(HotfixFlag.Stateless)]
    public class TotemPetUI : MonoBehaviour
    {
        private GameObject _full;

        private GameObject _empty;

        private GameObject _locked;

        private GameObject _btn_addPet;

        private GameObject _pet_icon;

        private UISprite _pet_frame;

        private UILabel _label_petPower;

        private UILabel _label_extraBonus;

        private UILabel _label_unlock;

        private TotemInfo _totem;

        private int _slotId;

        private void Awake()
        {
            this.LoadContent();
            // The two click targets sit under different state objects, so only one of them is
            // visible at a time.
            UIEventListener.Get(this._btn_addPet).onClick = new UIEventListener.VoidDelegate(this.OpenChangePetWindow);
            UIEventListener.Get(this._pet_icon).onClick = new UIEventListener.VoidDelegate(this.OpenChangePetWindow);
        }

        private void LoadContent()
        {
            this._full = MMUIHelper.FindDeepChild(this.gameObject, "full").gameObject;
            this._empty = MMUIHelper.FindDeepChild(this.gameObject, "empty").gameObject;
            this._locked = MMUIHelper.FindDeepChild(this.gameObject, "locked").gameObject;
            // Buttons and labels are searched for under their own state object rather than under
            // the whole slot.
            this._btn_addPet = MMUIHelper.FindDeepChild(this._empty, "addPet").gameObject;
            this._pet_icon = MMUIHelper.FindDeepChild(this._full, "petIcon").gameObject;
            this._pet_frame = MMUIHelper.FindDeepChild<UISprite>(this._pet_icon, "frame");
            this._label_petPower = MMUIHelper.FindDeepChild<UILabel>(this._full, "label1");
            this._label_extraBonus = MMUIHelper.FindDeepChild<UILabel>(this._full, "label2");
            this._label_unlock = MMUIHelper.FindDeepChild<UILabel>(this._locked, "label");
        }

        public void SetTotemInfo(TotemInfo totem, int slotId)
        {
            this._totem = totem;
            this._slotId = slotId;
            this.RefreshUI();
        }

        public void RefreshUI()
        {
            // All three are cleared first so that the branch below leaves exactly one active.
            this._full.SetActive(false);
            this._empty.SetActive(false);
            this._locked.SetActive(false);
            // _slotId indexes both this unlock table and the totem's pet list.
            int unlockLevel = Singleton<TotemManager>.Instance.SlotUnlockLevel[this._slotId];
            // A level equal to the unlock level counts as unlocked: with unlock level 10, CurLevel
            // 10 opens the slot, while CurLevel 9 shows the locked label with 10.
            if ((int)this._totem.CurLevel >= unlockLevel)
            {
                if (this._totem.InsidePetList[this._slotId] != null)
                {
                    this._full.SetActive(true);
                    PetInfo petInfo = this._totem.InsidePetList[this._slotId];
                    this._label_petPower.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_70", new object[]
                    {
                        petInfo.FightPower
                    });
                    this._label_extraBonus.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_71", new object[]
                    {
                        Singleton<TotemManager>.Instance.GetPetTotemBonus(petInfo, this._slotId)
                    });
                    this._pet_icon.GetComponent<UISprite>().spriteName = PetUIUtil.GetPetIconName(petInfo);
                    // The button's normal sprite is set as well, so its state changes keep showing
                    // the pet's icon.
                    this._pet_icon.GetComponent<UIButton>().normalSprite = PetUIUtil.GetPetIconName(petInfo);
                    this._pet_frame.spriteName = PetUIUtil.GetPetFrameName(petInfo);
                }
                else
                {
                    this._empty.SetActive(true);
                }
            }
            else
            {
                this._locked.SetActive(true);
                this._label_unlock.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_72", new object[]
                {
                    unlockLevel
                });
            }
        }

        private void OpenChangePetWindow(GameObject btn)
        {
            // The popup receives the same totem object and slot index held here.
            Singleton<MMUIManager>.Instance.OpenWindow("AdvChangePetPopup", MMUIHelper.Hash(new object[]
            {
                "TotemData",
                this._totem,
                "Slot",
                this._slotId
            }));
        }
    }
}
