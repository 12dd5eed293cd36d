/*
 * A popup that lists the jewels in the bag that can go into one equipment slot, with the slot's
 * current jewel shown above the list. OnWindowOpen stores the slot's EquipPos and PosId from the
 * hash. It builds both views only when a "Jewel" entry is present. OnInitialize subscribes
 * EventHandler to the "Data" message channel, and OnDestroy removes it. While the popup is active,
 * an "EquipJewel" or "UnEquipJewel" message rebuilds both views, so the list and header follow
 * every equip change.
 */
namespace IxdeZo.UI
{
    using CodeStage.AntiCheat.ObscuredTypes;
    using Data;
    using FensaVel.UI;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class ChooseJewelPopup : MMUIBaseWindow
    {
        private GameObject btn_close;
        /// <summary>
        /// Header widget that shows whatever jewel currently sits in the slot given by thisPos and
        /// PosId.
        /// </summary>
        private ChangeJewelItem curJewel;
        private JewelBaseInfo thisJewel;
        /// <summary>
        /// thisPos and PosId are passed to the header and to every list item. If a later open's
        /// hash leaves a key out, they keep their previous values.
        /// </summary>
        private EquipPos thisPos;
        private LoopScrollView jewelLoop;
        private int PosId;

        public override void LoadContent()
        {
            base.LoadContent();
            // Child lookups go by name, so these strings must match the popup's prefab hierarchy.
            this.btn_close = MMUIHelper.FindDeepChild(base.gameObject, "btn_close").gameObject;
            this.jewelLoop = MMUIHelper.FindDeepChild<LoopScrollView>(base.gameObject, "contentPanel");
            this.curJewel = MMUIHelper.FindDeepChild<ChangeJewelItem>(base.gameObject, "curJewel");
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            Singleton<MessageManager>.Instance.RemoveListener(new MessageDelegate(this.EventHandler), "Data");
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(this.btn_close).onClick = new UIEventListener.VoidDelegate(this.ClosePage);
            // Subscribed once per initialization. The matching RemoveListener in OnDestroy uses
            // the same method and channel name.
            this.Register("Data");
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            if (hash.Contains("EquipPos"))
            {
                this.thisPos = (EquipPos) hash["EquipPos"];
            }
            if (hash.Contains("PosId"))
            {
                this.PosId = (int) hash["PosId"];
            }
            // Without a "Jewel" entry neither view is rebuilt, and the popup keeps whatever it
            // showed last.
            if (hash.ContainsKey("Jewel"))
            {
                this.thisJewel = hash["Jewel"] as JewelBaseInfo;
                this.RefreshCurJewel();
                this.RefreshAvailableJewels();
            }
        }

        public void Register(string type)
        {
            Singleton<MessageManager>.Instance.AddListener(new MessageDelegate(this.EventHandler), type);
        }

        public void Obsolete()
        {
        }

        private void RefreshAvailableJewels()
        {
            List<LoopItemData> dataList = new List<LoopItemData>();
            List<JewelBaseInfo> availableJewels = new List<JewelBaseInfo>();
            // JewelsBag maps jewel id to owned count. Ids with a count of zero or less are
            // skipped, and the rest are resolved to their info through AllJewelList.
            foreach (KeyValuePair<ObscuredInt, ObscuredInt> pair in Singleton<JewelManager>.Instance.JewelsBag)
            {
                if (pair.Value > 0)
                {
                    availableJewels.Add(Singleton<JewelManager>.Instance.AllJewelList[pair.Key]);
                }
            }
            // Only the Weapon position accepts every jewel type. Any other position narrows the
            // list to JewelType.Common.
            if (this.thisPos != EquipPos.Weapon)
            {
                availableJewels = availableJewels.FindAll((JewelBaseInfo jewel) => jewel.ThisJewelType == JewelType.Common);
            }
            availableJewels.Sort(new JewelBaseInfo.JewelComparer());
            for (int i = 0; i < availableJewels.Count; i++)
            {
                dataList.Add(new ChangeJewelItem.ChangeJewelItemData(availableJewels[i]));
            }
            // Passes the item data plus OnInitGeniusData as the per-item init callback, which
            // fills each row widget.
            this.jewelLoop.CommonInitOrReset(dataList, new LoopScrollView.ItemInitDelegate(this.OnInitGeniusData));
        }

        private void RefreshCurJewel()
        {
            this.curJewel.SetGeniusInfo(this.thisPos, this.PosId);
        }

        private void ClosePage(GameObject button)
        {
            Singleton<MMUIManager>.Instance.CloseWindow("ChooseJewelPopup");
        }

        public void EventHandler(string key, Hashtable hash)
        {
            // Messages that arrive while the popup is hidden are ignored. Any other key on the
            // "Data" channel is ignored as well.
            if (base.gameObject.activeSelf && ((key == "EquipJewel") || (key == "UnEquipJewel")))
            {
                this.RefreshCurJewel();
                this.RefreshAvailableJewels();
            }
        }

        private void OnInitGeniusData(LoopItemObject jewelObj, LoopItemData itemData)
        {
            // The list holds only ChangeJewelItemData built by RefreshAvailableJewels, so this
            // cast matches every item.
            ChangeJewelItem.ChangeJewelItemData data = itemData as ChangeJewelItem.ChangeJewelItemData;
            ChangeJewelItem jewelItem = jewelObj.widget.GetComponent<ChangeJewelItem>();
            jewelItem.SetGeniusInfo(data.JewelData, this.thisPos, this.PosId);
        }
    }
}
