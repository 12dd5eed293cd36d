/*
 * Chooses the genius of a slot (opened with "SlotId"): a row (btn) for each genius the hero has
 * and no slot holds. A tap puts it into the slot, saves, casts "EquipGenius" on "Data" and closes.
 */
using System.Collections;
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
    public class ChooseGeniusPopupUI : MMUIBaseWindow
    {
        /// <summary>
        /// Each row copy needs an "icon" UISprite and a "label_name" UILabel child. The row's root
        /// object takes the tap.
        /// </summary>
        [SerializeField]
        private GameObject GeniusRowPrefab;
        private Transform geniusList;
        /// <summary>
        /// Set on each opening from "SlotId". Choose uses it as the key into GeniusSlotInfo.
        /// </summary>
        private int slotId;

        public override void LoadContent()
        {
            base.LoadContent();
            geniusList = MMUIHelper.FindDeepChild(gameObject, "geniusList");
            UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject).onClick = delegate { MMUIManager.Instance.CloseWindow("ChooseGeniusPopup"); };
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // An unboxing cast, so the hash must hold an int under "SlotId", or the cast throws.
            slotId = (int)hash["SlotId"];
            HeroInfo hero = User.Me.CurHero;
            // Rows from an earlier opening are removed so they don't stack.
            MMUIHelper.DestroyAllChildren(geniusList);
            // ContainsValue checks every slot. If the hero has A, B and C and any slot holds B,
            // only A and C get rows.
            foreach (GeniusInfo genius in hero.GeniusList.FindAll(g => !hero.GeniusSlotInfo.ContainsValue(g)))
            {
                GameObject row = (GameObject)Instantiate(GeniusRowPrefab);
                row.name = "choose_" + genius.Id;
                row.transform.SetParent(geniusList);
                MMUIHelper.FindDeepChild<UISprite>(row, "icon").spriteName = GeniusUIUtil.GetGeniusIconSprite(genius);
                MMUIHelper.FindDeepChild<UILabel>(row, "label_name").text = MMUIHelper.BuildString(genius.LocalName, "  Lv", genius.CurrentLevel);
                GeniusInfo chosen = genius;
                UIEventListener.Get(row).onClick = delegate { Choose(chosen); };
            }
        }

        private void Choose(GeniusInfo genius)
        {
            // Writing the slot replaces the genius it held before. If no other slot holds that
            // genius, it is listed again at the next opening.
            User.Me.CurHero.GeniusSlotInfo[slotId] = genius;
            User.Me.CurHero.SaveGeniusData();
            Singleton<MessageManager>.Instance.CastEvent("Data", "EquipGenius");
            MMUIManager.Instance.CloseWindow("ChooseGeniusPopup");
        }
    }
}
