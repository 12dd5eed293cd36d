/*
 * Drives one skill slot on the hero screen, which can be in one of three states: locked, unlocked
 * but empty, or unlocked with a skill equipped. The owner picks the state by calling SetLocked, or
 * SetSkillInfo with null for empty or a SkillInfo for equipped. The equipped state shows the
 * skill's icon, rank, name and level, description and honour upgrade cost. Clicking the icon or
 * the empty button opens ChooseSkillPopup for this slot's slotId, unless the skill is cooling down
 * or a boss fight is on. The slot also listens to NewLogicManager and shows a "haveNew" marker
 * when this skill is among the skills that can be levelled up.
 */
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;
using IxdeZo.UI;
using IxdeZo.Skill;

namespace IxdeZo.UI
{
    public class SelectedSkillUI : MonoBehaviour
    {
        /// <summary>
        /// page_locked and page_unlocked are swapped by SetLocked and SetSkillInfo; page_empty and
        /// page_equiped are children of page_unlocked and are swapped by SetSkillInfo.
        /// </summary>
        private GameObject page_locked;
        private GameObject page_unlocked;

        private GameObject page_empty;
        private GameObject page_equiped;

        private GameObject btn_skill;
        private GameObject btn_empty;

        private UILabel label_sTitle;
        private UILabel label_des;
        
        private GameObject btn_upgrade;
        private UILabel label_honour;

        private GameObject SkillRankIcon;
        private GameObject haveNew;

        /// <summary>
        /// Slot number set in the inspector, sent as "SlotId" when ChooseSkillPopup is opened.
        /// </summary>
        [SerializeField]
        private int slotId;

        /// <summary>
        /// Skill shown in this slot. It is null while the slot is empty and is read by RefreshUI,
        /// UpgradeSkill, ChooseSkill and RefreshNewLogic.
        /// </summary>
        private SkillInfo thisSkillInfo;

        /// <summary>
        /// LoadContent must run before the click bindings, because the bindings use the buttons it
        /// finds. The NewLogicEvent subscription made here is removed in OnDestroy.
        /// </summary>
        private void Awake()
        {
            //三个页面布局分别加载控件
            LoadContent();
            UIEventListener.Get(btn_skill).onClick = ChooseSkill;

            UIEventListener.Get(btn_upgrade).onClick = UpgradeSkill;
            UIEventListener.Get(btn_empty).onClick = ChooseSkill;
            Singleton<NewLogicManager>.Instance.NewLogicEvent += HandleNewLogicChange;
        }


        void OnDestroy()
        {
            Singleton<NewLogicManager>.Instance.NewLogicEvent -= HandleNewLogicChange;
        }

        /// <summary>
        /// Only "NewSkillLogicDataChange" updates the new-skill marker; other keys are ignored.
        /// </summary>
        public void HandleNewLogicChange(string key)
        {
            if (key == "NewSkillLogicDataChange")
            {
                RefreshNewLogic();
            }
        }

        /// <summary>
        /// The marker is hidden first and shown again only when all three hold: the manager reports
        /// a new skill, a skill is set here, and SkillToLevelUp contains that same skill.
        /// </summary>
        private void RefreshNewLogic()
        {
            haveNew.SetActive(false);
            if (Singleton<NewLogicManager>.Instance.HaveNewSkill)
            {
                if (thisSkillInfo != null && Singleton<NewLogicManager>.Instance.SkillToLevelUp.Contains(thisSkillInfo))
                {
                    haveNew.SetActive(true);
                }
            }
        }

        /// <summary>
        /// The lookups are scoped: page_empty and page_equiped are searched under page_unlocked,
        /// and the equipped controls under page_equiped, so children with the same name elsewhere
        /// are not picked up.
        /// </summary>
        private void LoadContent()
        {
            page_locked = MMUIHelper.FindDeepChild(this.gameObject, "locked").gameObject;
            page_unlocked = MMUIHelper.FindDeepChild(this.gameObject, "unlocked").gameObject;
            page_empty = MMUIHelper.FindDeepChild(page_unlocked, "empty").gameObject;
            page_equiped = MMUIHelper.FindDeepChild(page_unlocked, "equiped").gameObject;

            btn_skill = MMUIHelper.FindDeepChild(page_equiped, "skillIcon").gameObject;
            label_sTitle = MMUIHelper.FindDeepChild<UILabel>(page_equiped, "label_sTitle");
            label_des = MMUIHelper.FindDeepChild<UILabel>(page_equiped, "label_des");
            btn_upgrade = MMUIHelper.FindDeepChild(page_equiped, "btn_upgrade").gameObject;
            label_honour = MMUIHelper.FindDeepChild<UILabel>(page_equiped, "label_honour");
            btn_empty = MMUIHelper.FindDeepChild(page_empty, "btn_selectSkill").gameObject;
            haveNew = MMUIHelper.FindDeepChild(btn_skill, "haveNew").gameObject;

            SkillRankIcon = MMUIHelper.FindDeepChild(this.gameObject, "SkillRankIcon").gameObject;
        }
        /// <summary>
        /// 传入null表示空的状态
        /// </summary>
        public void SetSkillInfo(SkillInfo sInfo)
        {
            // The skill is stored before the pages are switched, because RefreshUI and
            // RefreshNewLogic read it.
            thisSkillInfo = sInfo;
            //根据页面布局来分情况
            page_locked.SetActive(false);
            page_unlocked.SetActive(true);
            //滞空
            if (sInfo == null)
            {
                page_empty.SetActive(true);
                page_equiped.SetActive(false);
                haveNew.SetActive(false);
            }
            else
            {
                page_empty.SetActive(false);
                page_equiped.SetActive(true);
                // RefreshUI is reached only with a non-null skill. This is the only path that
                // shows page_equiped, which holds the upgrade button.
                RefreshUI();
                RefreshNewLogic();
            }
        }
        public void SetLocked()
        {
            page_locked.SetActive(true);
            page_unlocked.SetActive(false);
        }

        private void RefreshUI()
        {
            // The same icon sprite is set as the button's normalSprite too, so the button keeps
            // the skill icon when it returns to its normal state.
            btn_skill.GetComponent<UISprite>().spriteName = SkillUIUtil.GetSkillIconSprite(thisSkillInfo);
            btn_skill.GetComponent<UIButton>().normalSprite = SkillUIUtil.GetSkillIconSprite(thisSkillInfo);

            SkillRankIcon.GetComponent<UISprite>().spriteName = SkillUIUtil.GetSkillRankSprite(thisSkillInfo);
            // Builds the title as name, two spaces, "Lv" and the level; for example, level 3 gives
            // "Name  Lv3".
            label_sTitle.text = MMUIHelper.BuildString(thisSkillInfo.LocalName, "  Lv" , thisSkillInfo.CurrentLevel);
            label_des.text = thisSkillInfo.LocalDes;
            // The cost shown is the SkillLevelUpDic entry keyed by the current level, the same
            // value UpgradeSkill checks against the hero's honour.
            label_honour.text = Singleton<CommonData>.Instance.SkillLevelUpDic[thisSkillInfo.CurrentLevel].ToString();
        }


        /// <summary>
        /// Checks honour first and then the hero-level limit, each with its own message. For
        /// example, with 50 honour and SkillLevelUpDic[current level] = 40, the honour check
        /// passes; the skill then levels up unless IsOverHeroLevel is true.
        /// </summary>
        private void UpgradeSkill(GameObject button)
        {
            if (User.Me.CurHero.CurrentHonour >= Singleton<CommonData>.Instance.SkillLevelUpDic[thisSkillInfo.CurrentLevel])
            {
                if (thisSkillInfo.IsOverHeroLevel)
                {
                    MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_653"));
                }
                else
                {
                    thisSkillInfo.LevelUp();
                    RefreshUI();
                }
            }
            else
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_52"));
            }
        }

        /// <summary>
        /// Looks up the combat-side skill with the same ID so its cooldown can be checked. In the
        /// empty state no lookup is done, rsSkill stays null, and only the boss-fight check can
        /// block opening.
        /// </summary>
        private void ChooseSkill(GameObject button)
        {
            RoleSkillData rsSkill = null;
            if (thisSkillInfo != null)
            {
                rsSkill = RoleDataManager.Me.Skills.Find((rsData) =>
                {
                    return rsData.SkillBaseData.SkillID == thisSkillInfo.Id;
                });
            }

            if (rsSkill != null && rsSkill.SkillCDRemain > 0.0f)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_654"));
            }
            else if (IxdeZo.Utils.Singleton<IxdeZo.Stage.StageShell>.Instance.FightAnyBoss)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_655"));
            }
            else
            {
                // Passes this slot's id so that ChooseSkillPopup knows which slot the chosen skill
                // goes into.
                Singleton<MMUIManager>.Instance.OpenWindow("ChooseSkillPopup", MMUIHelper.Hash("SlotId", slotId));
            }
        }
    }
}
