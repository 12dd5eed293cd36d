/*
 * Drives one skill button on the battle HUD. SetSkillInfo binds a SkillInfo, finds the hero's
 * matching RoleSkillData and fills in the name, icon and rank sprite. Every frame, Update redraws
 * the cooldown mask and countdown from that RoleSkillData. EventHandler, subscribed in Awake,
 * reacts to messages about the same skill by playing the Spine blink or toggling the casting
 * highlight. A click triggers the skill only when its cooldown is zero and the hero has no Silent
 * buff.
 */
using System.Collections;
using UnityEngine;
using IxdeZo.Data;
using IxdeZo.Utils;
using FensaVel.UI;
using IxdeZo.Skill;
using IxdeZo.Role;

namespace IxdeZo.UI
{
    public class BtnSkillUI : MonoBehaviour
    {

        private UILabel skillName;
        private UISprite skillIcon;
        private UISprite skillMask;
        private UILabel skillCD;
        private GameObject blinkEffect;
        private GameObject enterAction;
        private UISprite SkillRankIcon;

        /// <summary>
        /// Stays null until SetSkillInfo finds a match; while it is null, Update draws nothing and
        /// OnClick ignores clicks.
        /// </summary>
        private RoleSkillData roleSkillData;
        private SkillInfo thisSkillInfo;

        //------------------------------公共方法------------------------------

        void Awake()
        {
            //设置初始化状态
            LoadContent();
            // EventHandler filters by key itself, so every message on the "Data" channel reaches
            // it.
            Register("Data");
        }


        void OnDestroy()
        {
            Singleton<MessageManager>.Instance.RemoveListener(EventHandler, "Data");
        }

        void Update()
        {
            if (roleSkillData != null)
            {
                if (skillMask != null)
                {
                    // The mask fill is the remaining share of the cooldown: with 3 s left of a 12
                    // s cooldown it covers 0.25 of the icon.
                    skillMask.fillAmount = roleSkillData.SkillCDRemain / roleSkillData.SkillCDInGame;
                    if (roleSkillData.SkillCDRemain != 0)
                    {
                        skillCD.gameObject.SetActive(true);
                        // Shown with one decimal, e.g. 3.0 or 0.4, and hidden once the remaining
                        // time is exactly 0.
                        skillCD.text = roleSkillData.SkillCDRemain.ToString("0.0");
                    }
                    else
                    {
                        skillCD.gameObject.SetActive(false);
                    }
                }
            }
        }

        #region 消息响应注册
        public void Register(string type)
        {
            Singleton<MessageManager>.Instance.AddListener(EventHandler, type);
        }

        public void Obsolete()
        {
        }

        public void EventHandler(string key, Hashtable hash)
        {
            // Messages are ignored while the button is hidden, including a button hidden by a null
            // SkillInfo.
            if ( gameObject.activeSelf )
            {
                if ( key == "SkillCDClear" )
                {
                    RoleSkillData skillData = hash["newValue"] as RoleSkillData;
                    // Compared by reference, so only messages about this exact RoleSkillData
                    // instance affect this button.
                    if ( skillData == roleSkillData )
                    {
                        // Reset reinitializes the skeleton before the non-looping "open" animation
                        // is set on track 1, so each cooldown clear plays the blink from its
                        // start.
                        blinkEffect.GetComponent<SkeletonAnimation>().Reset();
                        blinkEffect.GetComponent<SkeletonAnimation>().state.SetAnimation(1, "open", false);
                    }

                }
                if (key == "StartCastingSkill")
                {
                    RoleSkillData skillData = hash["newValue"] as RoleSkillData;
                    if (skillData == roleSkillData)
                    {
                        enterAction.SetActive(true);
                    }

                }
                // A stun or a completed cast both hide the highlight that StartCastingSkill turned
                // on.
                if ((key == "SkillCastStuned") || (key == "SkillCastSuccess"))
                {
                    RoleSkillData skillData = hash["newValue"] as RoleSkillData;
                    if (skillData == roleSkillData)
                    {
                        enterAction.SetActive(false);
                    }
                }
             }
        }
        #endregion

        /************************************************************************************/

        //------------------------------内部使用------------------------------
        #region 响应UI button
        //响应UI按钮
        void OnClick()
        {
            if(roleSkillData != null && roleSkillData.SkillCDRemain == 0)
			{
                // When the player's hero has an active Silent buff, a localized short message is
                // shown and the skill is not triggered.
                RoleBuff buff = MonoSingleton<RoleBuffManager>.Instance.GetAnExistBuff(
                    RoleBuffEffect.Silent, IxdeZo.Utils.Singleton<RoleManager>.Instance.MyHero());
                if (buff != null)
                {
                    MessageHelper.ShowShortMessage(new string[1] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_569") });
                    return;
                }
                IxdeZo.Utils.Singleton<RoleManager>.Instance.Me.TriggerSkill(roleSkillData);
			}
        }
        #endregion

        #region 根据提供的UI，加载需要控制的UI内容
        //根据提供的UI，加载需要控制的UI内容
        void LoadContent()
        {
            skillName = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "skillName");
            skillIcon = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "skillIcon");
            skillMask = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "skillMask");
            skillCD = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "skillCD");
            SkillRankIcon = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "SkillRankIcon");

            blinkEffect = MMUIHelper.FindDeepChild(this.gameObject, "blink").gameObject;
            enterAction = MMUIHelper.FindDeepChild(this.gameObject, "enterAction").gameObject;

        }
        #endregion

        public void SetSkillInfo(SkillInfo sInfo)
        {
            thisSkillInfo = sInfo;

            if (thisSkillInfo == null)
            {
                this.gameObject.SetActive(false);
                return;
            }
            // The hero's skills are matched by skill ID. If none matches, the name and icon still
            // show, but there is no cooldown display and clicks do nothing.
            roleSkillData = RoleDataManager.Me.Skills.Find(rsData => rsData.SkillBaseData.SkillID == thisSkillInfo.Id);

            RefreshUI();

        }

        void RefreshUI()
        {
            skillName.text = thisSkillInfo.LocalName;
            skillIcon.spriteName = SkillUIUtil.GetSkillIconSprite(thisSkillInfo);
            SkillRankIcon.spriteName = SkillUIUtil.GetSkillRankSprite(thisSkillInfo);
        }
    }
}
