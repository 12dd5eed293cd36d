/*
 * The pet skill's level-up popup ("PetSkillUpPopup"), which PetUIUtil.ShowPetSkillUp opens when
 * the pet cultivate window hears "PetSkillUp": the skill
 * ("oldValue" and "newValue", its copies before and after) with its level before and after.
 * btn_close closes it.
 */
using System.Collections;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class PetSkillUpPopup : MMUIBaseWindow
    {
        private UILabel label_skillName, label_oldLevel, label_newLevel;

        public override void LoadContent()
        {
            label_skillName = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_skillName");
            label_oldLevel = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_oldLevel");
            label_newLevel = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_newLevel");
            UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject).onClick = delegate { MMUIManager.Instance.CloseWindow("PetSkillUpPopup"); };
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            PetSkillInfo oldSkill = (PetSkillInfo)hash["oldValue"];
            PetSkillInfo newSkill = (PetSkillInfo)hash["newValue"];
            label_skillName.text = newSkill.LocalName;
            label_oldLevel.text = oldSkill.CurLevel.ToString();
            label_newLevel.text = newSkill.CurLevel.ToString();
        }
    }
}
