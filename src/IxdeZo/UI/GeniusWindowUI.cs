/*
 * The genius window (the hub's btn_genius): the hero's three genius slots and the genius book, a
 * card (GeniusBookSingleUI) for each genius of the table. A card shows the hero's own copy of a
 * genius it has. A slot with a genius opens its detail (GeniusDetailPopup), an empty one the
 * chooser (ChooseGeniusPopup). The window redraws on "GeniusChange" and "EquipGenius" on "Data".
 */
using System.Collections;
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
    public class GeniusWindowUI : MMUIBaseWindow
    {
        /// <summary>
        /// The slots are numbered 1 to 3. The numbers match the objects "slot1" to "slot3" and the
        /// keys of GeniusSlotInfo.
        /// </summary>
        public const int SlotCount = 3;

        [SerializeField]
        private GameObject GeniusBookPrefab;
        private Transform bookList;
        private GameObject btn_close;

        public override void LoadContent()
        {
            base.LoadContent();
            bookList = MMUIHelper.FindDeepChild(gameObject, "bookList");
            btn_close = MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject;
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            // Opens CastleWindow; this handler does not close the genius window.
            UIEventListener.Get(btn_close).onClick = delegate { MMUIManager.Instance.OpenWindow("CastleWindow"); };
            for (int slotId = 1; slotId <= SlotCount; slotId++)
            {
                // Each delegate needs its own copy of the slot number. Capturing slotId would give
                // every slot its final value, 4, which has no slot.
                int id = slotId;
                UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, "slot" + id).gameObject).onClick = delegate { OpenSlot(id); };
            }
            Singleton<MessageManager>.Instance.AddListener(EventHandler, "Data");
        }

        public void EventHandler(string key, Hashtable hash)
        {
            // Redraws only while the window is active; OnWindowOpen redraws again when it opens.
            if ((key == "GeniusChange" || key == "EquipGenius") && gameObject.activeSelf)
            {
                RefreshUI();
            }
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // The cards read the fragment count of every genius, held or not.
            foreach (GeniusInfo genius in Singleton<GeniusManager>.Instance.AllGeniusList)
            {
                // Only missing ids are seeded with 0, and existing counts are kept. A hero holding
                // fragments for 2 of 5 geniuses gets 3 new entries at 0. These entries are written
                // into the hero's own data.
                if (!User.Me.CurHero.GeniusFragList.ContainsKey(genius.Id))
                {
                    User.Me.CurHero.GeniusFragList[genius.Id] = 0;
                }
            }
            RefreshUI();
        }

        private void RefreshUI()
        {
            HeroInfo hero = User.Me.CurHero;
            for (int slotId = 1; slotId <= SlotCount; slotId++)
            {
                GeniusInfo genius;
                // A missing key and a key holding null both leave genius null, and the slot is
                // then drawn blank.
                hero.GeniusSlotInfo.TryGetValue(slotId, out genius);
                Transform slot = MMUIHelper.FindDeepChild(gameObject, "slot" + slotId);
                MMUIHelper.FindDeepChild<UISprite>(slot.gameObject, "icon").spriteName = genius == null ? string.Empty : GeniusUIUtil.GetGeniusIconSprite(genius);
                MMUIHelper.FindDeepChild<UILabel>(slot.gameObject, "label_name").text = genius == null ? string.Empty : genius.LocalName;
            }
            // Every card is destroyed and created again on each redraw, rather than being updated
            // in place.
            MMUIHelper.DestroyAllChildren(bookList);
            foreach (GeniusInfo template in Singleton<GeniusManager>.Instance.AllGeniusList)
            {
                GameObject card = (GameObject)Instantiate(GeniusBookPrefab);
                card.name = "genius_" + template.Id;
                card.transform.SetParent(bookList);
                // The hero's own copy, with its level, is used when it exists. Otherwise Find
                // returns null and the card falls back to the table's entry.
                card.GetComponent<GeniusBookSingleUI>().SetGeniusInfo(hero.GeniusList.Find(t => t.Id == template.Id) ?? template);
            }
        }

        private void OpenSlot(int slotId)
        {
            GeniusInfo genius;
            // Both a missing key and a null value count as an empty slot and open the chooser.
            if (User.Me.CurHero.GeniusSlotInfo.TryGetValue(slotId, out genius) && genius != null)
            {
                MMUIManager.Instance.OpenWindow("GeniusDetailPopup", MMUIHelper.Hash("GeniusInfo", genius, "SlotId", slotId));
            }
            else
            {
                MMUIManager.Instance.OpenWindow("ChooseGeniusPopup", MMUIHelper.Hash("SlotId", slotId));
            }
        }
    }
}
