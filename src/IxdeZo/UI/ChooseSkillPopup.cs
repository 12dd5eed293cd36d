/*
 * Shows a popup listing the current hero's skills that are not yet selected, so one can be placed
 * in a particular skill slot. The slot number arrives as "SlotId" in the hash passed to
 * OnWindowOpen; it is stored in skillSlot and then handed to every row in the list. While the
 * popup is active, an "EquipSkill" message on the "Data" channel rebuilds the list, so a skill
 * that has just been equipped drops out of it.
 */
using FensaVel.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using IxdeZo.Data;
using UnityEngine;
using IxdeZo.UI;
using IxdeZo.Skill;

namespace IxdeZo.UI
{
    public class ChooseSkillPopup : MMUIBaseWindow
    {
        private LoopScrollView skillLoopScrollView;
        private GameObject btn_close;
        /// <summary>
        /// Slot the chosen skill will go into. It is set only in OnWindowOpen and is read each time
        /// a list row is bound.
        /// </summary>
        private int skillSlot;
      
        public override void LoadContent()
        {
            base.LoadContent();
            skillLoopScrollView = MMUIHelper.FindDeepChild<LoopScrollView>(this.gameObject, "contentPanel");
            btn_close = MMUIHelper.FindDeepChild(this.gameObject, "btn_close").gameObject;
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(btn_close).onClick = delegate(GameObject go)
            {
                Singleton<MMUIManager>.Instance.CloseWindow("ChooseSkillPopup");
            };
        }

        public override void InitEventListener()
        {
            base.InitEventListener();
            Singleton<MessageManager>.Instance.AddListener(EventHandler, "Data");
        }
        public override void RemoveEventListener()
        {
            base.RemoveEventListener();
            Singleton<MessageManager>.Instance.RemoveListener(EventHandler, "Data");
        }
        /// <summary>
        /// Called for every message on the "Data" channel. It reacts only to "EquipSkill", and only
        /// while this window's GameObject is active.
        /// </summary>
        public void EventHandler(string key, Hashtable hash)
        {
            if (key == "EquipSkill" && this.gameObject.activeSelf)
            {             
                RefreshAvailableSkill();
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // If the hash has no "SlotId", the list is not rebuilt and skillSlot keeps its value
            // from the previous opening.
            if (hash.ContainsKey("SlotId"))
            {
                skillSlot = (int)hash["SlotId"];
                RefreshAvailableSkill();
            }
        }

        /// <summary>
        /// Builds one SkillItemUIData for each skill whose IsSelect is false, keeping the order of
        /// the hero's SkillList. It then resets the scroll view with that list, so an empty result
        /// gives an empty view.
        /// </summary>
        public void RefreshAvailableSkill()
        {          
            List<LoopItemData> datalist = new List<LoopItemData>();
            List<SkillInfo> unPlayerSkill = User.Me.CurHero.SkillList.FindAll(delegate(SkillInfo skill)
            {
                return !skill.IsSelect;
            });

            for (int i = 0; i < unPlayerSkill.Count; i++)
            {
                SkillInfo aSkill = unPlayerSkill[i];
                LoopItemData itemData = new SkillItemUI.SkillItemUIData(aSkill);
                datalist.Add(itemData);
            }

            skillLoopScrollView.CommonInitOrReset(datalist, OnInitSkillData);

        }

        /// <summary>
        /// Row-binding callback for the scroll view. It passes the row's skill and the current
        /// skillSlot to the row's SkillItemUI.
        /// </summary>
        void OnInitSkillData(LoopItemObject skillObj, LoopItemData itemData)
        {
            SkillItemUI.SkillItemUIData data = itemData as SkillItemUI.SkillItemUIData;
            SkillItemUI skillItemUI = skillObj.widget.GetComponent<SkillItemUI>();
            skillItemUI.SetSkillData(data.SkillData, skillSlot);
        }
    }
}
