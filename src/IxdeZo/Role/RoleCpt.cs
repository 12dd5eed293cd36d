using FensaVel.UI;
using IxdeZo.Skill;
using IxdeZo.Stage;
using UnityEngine;

namespace IxdeZo.Role
{
    /// <summary>
    /// The component of a role in battle: its HP, its enemy, its attacks on AttackInterval and its
    /// skills' cool-downs, all on frame time. The hero's skill messages go out on "Data".
    /// </summary>
    public class RoleCpt : MonoBehaviour
    {
        public RoleData RoleBehaviorData;
        public float CurHP;
        public RoleCpt Enemy;
        public bool IsStuned;
        public IxdeZo.Data.RoleModelSize ModelSize;
        /// <summary>Where hits' and head effects sit (the role's own transform where none is set).</summary>
        public Transform HitedFxPoint;
        public Transform HeadPoint;
        private float attackWait;

        public Transform HitedFxPos
        {
            get { return HitedFxPoint != null ? HitedFxPoint : transform; }
        }

        public Transform HeadPos
        {
            get { return HeadPoint != null ? HeadPoint : transform; }
        }

        /// <summary>The middle of the role's body: half its height above its base.</summary>
        public Vector3 CenterPos
        {
            get { return transform.position + new Vector3(0f, RoleBehaviorData.Height / 2f, 0f); }
        }

        public void Stuned()
        {
            IsStuned = true;
        }

        public void StunedEnd()
        {
            IsStuned = false;
        }

        /// <summary>Drops that many coins and exp orbs beside the role (its effects show them).</summary>
        public void DropCoinAndRxp(int coinNum, int expNum)
        {
            RoleFxCpt fx = GetComponent<RoleFxCpt>();
            for (int i = 0; fx != null && i < coinNum + expNum; i++)
            {
                fx.TriggerEffect(i < coinNum ? IxdeZo.Data.RoleBehaviourFxEnum.Coin : IxdeZo.Data.RoleBehaviourFxEnum.Exp);
            }
        }

        public bool Alive
        {
            get { return CurHP > 0f; }
        }

        public void SetRole(RoleData data)
        {
            RoleBehaviorData = data;
            CurHP = data.MaxHP;
            attackWait = data.AttackInterval;
        }

        private void Update()
        {
            if (this == Singleton<RoleManager>.Instance.Me)
            {
                Singleton<StageShell>.Instance.UpdateFight(Time.deltaTime);
            }
            foreach (RoleSkillData skill in RoleBehaviorData.Skills)
            {
                if (skill.SkillCDRemain > 0f)
                {
                    skill.SkillCDRemain = Mathf.Max(0f, skill.SkillCDRemain - Time.deltaTime);
                    if (skill.SkillCDRemain == 0f)
                    {
                        CastSkillEvent("SkillCDClear", skill);
                    }
                }
            }
            if (!Alive || Enemy == null || !Enemy.Alive || IsStuned)
            {
                return;
            }
            attackWait -= Time.deltaTime;
            if (attackWait <= 0f)
            {
                attackWait = RoleBehaviorData.AttackInterval;
                Singleton<StageShell>.Instance.RoleManagerLogic.ProcessHit(new HitMessage(this, Enemy));
            }
        }

        /// <summary>
        /// Casts a skill at the enemy and starts its cool-down; a stunned role's cast fails.
        /// </summary>
        public void TriggerSkill(RoleSkillData skill)
        {
            if (skill.SkillCDRemain > 0f || !Alive)
            {
                return;
            }
            CastSkillEvent("StartCastingSkill", skill);
            if (IsStuned || Enemy == null || !Enemy.Alive)
            {
                CastSkillEvent("SkillCastStuned", skill);
                return;
            }
            skill.SkillCDRemain = skill.SkillCDInGame;
            Singleton<StageShell>.Instance.RoleManagerLogic.ProcessSkillHit(new SkillMessage("SkillMessage", this, Enemy, skill, 0f));
            CastSkillEvent("SkillCastSuccess", skill);
        }

        public void TakeDamage(float damage)
        {
            if (!Alive)
            {
                return;
            }
            CurHP = Mathf.Max(0f, CurHP - damage);
            if (!Alive)
            {
                Singleton<RoleManager>.Instance.OnRoleDead(this);
            }
        }

        private void CastSkillEvent(string key, RoleSkillData skill)
        {
            if (RoleBehaviorData.RoleType == RoleTypeEnum.Hero)
            {
                Singleton<MessageManager>.Instance.CastEvent("Data", key, MMUIHelper.Hash("newValue", skill));
            }
        }
    }
}
