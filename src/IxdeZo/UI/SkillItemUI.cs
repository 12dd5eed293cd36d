/*
 * SkillItemUIData wraps a SkillInfo as a LoopItemData for the list's items. SetSkillData draws the
 * skill and remembers which slot the popup is filling. A tap writes the skill into the current
 * hero's SkillSlotInfo at that slot, saves the skills and then casts the event.
 */
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// One skill of the hero's list in ChooseSkillPopup: a tap puts it into the popup's slot and
    /// casts "EquipSkill" on "Data".
    /// </summary>
    public class SkillItemUI : MonoBehaviour
    {
        public class SkillItemUIData : LoopItemData
        {
            public SkillInfo SkillData;

            public SkillItemUIData(SkillInfo skill)
            {
                SkillData = skill;
            }
        }

        private SkillInfo thisSkillInfo;
        /// <summary>
        /// The index in the hero's SkillSlotInfo that a tap fills.
        /// </summary>
        private int slotId;

        public void SetSkillData(SkillInfo skill, int slot)
        {
            thisSkillInfo = skill;
            slotId = slot;
            MMUIHelper.FindDeepChild<UISprite>(gameObject, "skillIcon").spriteName = SkillUIUtil.GetSkillIconSprite(skill);
            // Shows the name, two spaces, "Lv" and the level.
            MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_name").text = MMUIHelper.BuildString(skill.LocalName, "  Lv", skill.CurrentLevel);
            // Assigning onClick replaces any handler from a previous fill, so a reused item
            // chooses only its current skill.
            UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, "btn_choose").gameObject).onClick = ChooseThisSkill;
        }

        private void ChooseThisSkill(GameObject button)
        {
            HeroInfo hero = User.Me.CurHero;
            // Whatever skill was already in this slot is overwritten.
            hero.SkillSlotInfo[slotId] = thisSkillInfo;
            System.Collections.Generic.List<SkillSaveData> skills;
            System.Collections.Generic.List<SkillSlotSaveData> slots;
            // Saves the changed slot before any listener hears the event. The output lists are not
            // read here.
            hero.SaveSkillData(out skills, out slots);
            Singleton<MessageManager>.Instance.CastEvent("Data", "EquipSkill");
        }
    }
}
