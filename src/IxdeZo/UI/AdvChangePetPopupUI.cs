/*
 * Lists the pets that can go into one slot of a totem. OnWindowOpen takes the totem and slot index
 * from the open hash and builds the list, with each row an AdvChangePetItemUI. A "ChangeTotemPet"
 * message on the "Adventure" channel rebuilds the list after a row loads or unloads a pet. An
 * empty list shows a hint object instead.
 */
using System.Collections;
using System.Collections.Generic;
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;
using XLua;

namespace IxdeZo.UI
{
    [Hotfix]
    [LuaCallCSharp]
    public class AdvChangePetPopupUI : FensaVel.UI.MMUIBaseWindow
    {
        private GameObject _btn_close;
        private LoopScrollView _petItemScrollView;
        private GameObject _noPetDes;
        private int _slotId;
        private TotemInfo _totem;

        public override void LoadContent()
        {
            base.LoadContent();
            _btn_close = this.gameObject.FindDeepChild("btn_close").gameObject;
            _petItemScrollView = this.gameObject.FindDeepChild<LoopScrollView>("changePetList");
            _noPetDes = this.gameObject.FindDeepChild("des_noPet").gameObject;
        }

        public override void OnInitialize()
        {
            base.OnInitialize();

            UIEventListener.Get(_btn_close).onClick = Close;
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            _totem = hash["TotemData"] as TotemInfo;
            // The hash must hold an int under "Slot"; a missing key, or a value boxed as another
            // type, makes this unboxing cast throw.
            _slotId = (int)hash["Slot"];

            RefreshChangePetItemList();
        }

        public override void InitEventListener()
        {
            MessageManager.Instance.AddListener(DataEventHandler, "Adventure");
        }

        private void DataEventHandler(string key, Hashtable hash)
        {
            if (key == "ChangeTotemPet")
            {
                RefreshChangePetItemList();
            }
        }

        private void RefreshChangePetItemList()
        {
            List<LoopItemData> petList = new List<LoopItemData>();

            PetInfo selectPet = _totem.InsidePetList[_slotId];

            // Keeps only owned pets that are in no totem at all, so pets sitting in other slots or
            // totems are left out.
            List<PetInfo> allPetList = User.Me.CurHero.MyPetInfoList.FindAll((pet) =>
            {
                return !TotemManager.Instance.InsidePetIdList.Contains(pet.PetID);
            });

            // The slot's current pet goes first so it can be unloaded; with pet A in this slot,
            // pets A and C placed somewhere and pet B free, the list is A then B.
            if (_totem.InsidePetList[_slotId] != null)
            {
                allPetList.Insert(0, _totem.InsidePetList[_slotId]);
            }

            for (int i = 0; i < allPetList.Count; i++)
            {
                PetInfo petData = allPetList[i];
                LoopItemData loopData = new AdvChangePetItemUI.ChangePetItemData(petData, _totem, _slotId);
                petList.Add(loopData);
            }

            // The hint shows only when the slot is empty and every owned pet is already placed.
            _noPetDes.SetActive(petList.Count == 0);
            _petItemScrollView.CommonInitOrReset(petList, OnInitPetData);

        }

        private void OnInitPetData(LoopItemObject petObj, LoopItemData itemData)
        {
            AdvChangePetItemUI.ChangePetItemData data = itemData as AdvChangePetItemUI.ChangePetItemData;
            AdvChangePetItemUI petItem = petObj.widget.GetComponent<AdvChangePetItemUI>();
            petItem.SetData(data.TotemData, data.SlotId, data.PetData);
        }

        private void Close(GameObject btn)
        {
            MMUIManager.Instance.CloseWindow("AdvChangePetPopup");
        }
    }
}
