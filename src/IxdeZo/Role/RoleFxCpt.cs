/*
 * Drives the visual feedback of one role: it spawns pooled effect objects from FxObjectLib around
 * the role, shows damage, heal, miss and buff text through the scene's UHUDText, runs a skill
 * progress bar, and plays chain-skill sequences. Callers pass an effect enum or skill data.
 * One-shot effects are spawned at the role's base, head or hit point and mostly left alone. Buffs
 * keep a count per enum in behaviorFxDic and at most one lasting object per enum in
 * behaviorFxObjDic, so StartBuffEffect and EndBuffEffect must be paired, and the object is
 * recycled only when the count returns to zero. Awake must run before any text is shown, since it
 * fetches the HUD component those methods use.
 */
namespace IxdeZo.Role
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using UnityEngine;

    using IxdeZo.Data;
    using IxdeZo.Misc;
    using IxdeZo.Skill;
    using IxdeZo.Stage;
    using IxdeZo.Utils;
    using FensaVel.UI;
    using ThinksquirrelSoftware.Utilities;
    using UHUD;
    using XLua;

    /// <summary>
    /// Sits on the same GameObject as a RoleCpt. cptRole and the optional MaterialCpt are both
    /// fetched from it with GetComponent, so cptRole.transform and this.transform are the same
    /// Transform.
    /// </summary>
    [LuaCallCSharp(GenFlag.No)]
	public class RoleFxCpt : MonoBehaviour
	{
        #region Public Class Attribute

        #endregion

        #region Private Class Attribute

        /// <summary>
        /// Resolves the RoleCpt lazily on first read and caches it in m_cptRoleInnder. If the
        /// component is absent, the lookup repeats on every read and returns null.
        /// </summary>
        private RoleCpt cptRole
        {
            get
            {
                if(m_cptRoleInnder == null)
                {
                    m_cptRoleInnder = this.GetComponent<RoleCpt>();
                }
                return m_cptRoleInnder;
            }
        }
        private RoleCpt m_cptRoleInnder;

        /// <summary>
        /// Optional: every use is guarded by a null check, so roles without a MaterialCpt just skip
        /// the hit flash.
        /// </summary>
        private MaterialCpt _materialCpt;

        /// <summary>
        /// Shared HUD text renderer, found by name in Awake. All floating numbers, the miss label
        /// and the buff labels go through it.
        /// </summary>
        private UHUDText m_HUDText;

        /// <summary>
        /// Reference count per buff effect: StartBuffEffect adds one, EndBuffEffect subtracts one,
        /// and the key is removed instead of dropping to zero. For example, two overlapping stuns
        /// give a count of 2, and the stun only ends after both EndBuffEffect calls.
        /// </summary>
        private Dictionary<RoleBehaviourFxEnum, int> behaviorFxDic = new Dictionary<RoleBehaviourFxEnum, int>();
        /// <summary>
        /// Holds at most one lasting effect object per buff enum, however many times the buff was
        /// started. Each object is renamed to its library key so it can be recycled under that key.
        /// </summary>
        private Dictionary<RoleBehaviourFxEnum, GameObject> behaviorFxObjDic = new Dictionary<RoleBehaviourFxEnum, GameObject>();

        /// <summary>
        /// The last level-up effect spawned, kept so a new level-up does not stack another effect
        /// while this one is still active.
        /// </summary>
        private GameObject levelupFx;

        /// <summary>
        /// Created on the first ShowSkillProgressBar call; after that it is only shown or hidden,
        /// never replaced.
        /// </summary>
        private USkillProgressBar _skillProgressBar;
        
        #endregion

        #region MonoBehaviour Functions

        /// <summary>
        /// GameObject.Find looks the object up by name in the loaded scenes. An object named
        /// UHUDText carrying a UHUDText component must exist before this role awakes, or
        /// GetComponent is called on null.
        /// </summary>
        void Awake()
        {
            m_HUDText = GameObject.Find("UHUDText").GetComponent<UHUDText>();

            _materialCpt = this.GetComponent<MaterialCpt>();
        }

        void Start()
        {

        }

        #endregion

        #region Messge Event Functions

        /// <summary>
        /// Hands the effect id and this transform to the HUD, which places the buff label; the two
        /// float arguments are passed straight through to NewBuffText.
        /// </summary>
        public void ShowBuffHUDText(RoleSkillEffect skill)
        {
            m_HUDText.NewBuffText(skill, this.transform, 0.8f, 0.5f);
        }
        /// <summary>
        /// Looks up the behavior data for the skill's effect and plays its hit effect on this role.
        /// A missing entry logs an error and returns. An empty HitFxName plays nothing, not even
        /// the material hit flash.
        /// </summary>
        public void SkillHitedEffect(RoleSkillData skillData)
        {
            var skillBehaviorData = Config.Instance.GetSkillBehaviorData(skillData.SkillBaseData.SkillEffect);
            if(skillBehaviorData == null)
            {
                Debug.LogError("Get Skill Behavior Data Failed : " + skillData.SkillBaseData.SkillEffect);
                return;
            }
            
            if(!string.IsNullOrEmpty(skillBehaviorData.HitFxName))
            {
                var effectObj = GameObjectLib<FxObjectLib>.Instance.Apply(skillBehaviorData.HitFxName);
                // HitToBase puts the effect at the role's feet, its transform position; otherwise
                // it goes to the role's HitedFxPos anchor.
                if(skillBehaviorData.HitToBase)
                {
                    effectObj.transform.position = this.transform.position;
                }
                else
                {
                    effectObj.transform.position = cptRole.HitedFxPos.position;
                }
                // Copies the role's local rotation so directional hit effects face the same way as
                // the role.
                effectObj.transform.localRotation = this.cptRole.gameObject.transform.localRotation;

                // Only Gem_StarFall is parented to the role so it follows the role as it moves;
                // other hit effects stay where they were spawned.
                if(skillData.SkillBaseData.SkillEffect == RoleSkillEffect.Gem_StarFall)
                {
                    effectObj.transform.parent = this.transform;
                }

                if (_materialCpt != null)
                {
                    _materialCpt.HitedFx();
                }
            }
        }

        
        /// <summary>
        /// Plays a one-shot effect or text for the given enum. para is read only by NormalHited,
        /// CriticalHited and Heal, as the damage or heal amount; the other cases ignore it, and
        /// enum values without a case do nothing.
        /// </summary>
        public void TriggerEffect(RoleBehaviourFxEnum buffFxEnum, float para = 0.0f)
        {
            switch(buffFxEnum)
            {
                case RoleBehaviourFxEnum.Leech:
                    {
                        var effectObj = GameObjectLib<FxObjectLib>.Instance.Apply("LeechFx");
                        effectObj.transform.position = this.transform.position;
                        effectObj.transform.parent = this.transform;
                        break;
                    }
                case RoleBehaviourFxEnum.Monster_LastFight:
                    {
                        var effectObj = GameObjectLib<FxObjectLib>.Instance.Apply("Monster_BZ");
                        effectObj.transform.position = this.transform.position;
                        effectObj.transform.parent = this.transform;
                        // This is the only case that sets an AutoDestruct lifetime here, to 3
                        // seconds, so the Monster_BZ object must carry an AutoDestruct component.
                        effectObj.GetComponent<AutoDestruct>().LifeTime = 3f;
                        break;
                    }
                case RoleBehaviourFxEnum.NormalHited:
                    {
                        this.NormalHitedEffect(para);
                        break;
                    }
                case RoleBehaviourFxEnum.CriticalHited:
                    {
                        this.CriticalHitedEffect(para);
                        break;
                    }
                case RoleBehaviourFxEnum.HitMiss:
                    {
                        HitMissedEffect();
                        break;
                    }
                case RoleBehaviourFxEnum.HitAoe:
                    {
                        var effectObj = GameObjectLib<FxObjectLib>.Instance.Apply("HitAoeFx");
                        effectObj.transform.position = this.transform.position;
                        // Unlike the other cases, the AoE effect also copies the role's world
                        // rotation.
                        effectObj.transform.eulerAngles = this.transform.eulerAngles;
                        effectObj.transform.parent = this.transform;
                        break;
                    }
                case RoleBehaviourFxEnum.Heal:
                    {
                        this.HealEffect(para);
                        break;
                    }

                case RoleBehaviourFxEnum.Coin:
                    {
                        CoinFx();
                        break;
                    }
                case RoleBehaviourFxEnum.Exp:
                    {
                        ExpFx();
                        break;
                    }
                case RoleBehaviourFxEnum.Box:
                    {
                        BoxFx();
                        break;
                    }

                case RoleBehaviourFxEnum.EatExp:
                    {
                        EatExpFx();
                        break;
                    }

                case RoleBehaviourFxEnum.EatCoin:
                    {
                        EatCoinFx();
                        break;
                    }

                case RoleBehaviourFxEnum.EatBox:
                    {
                        EatBoxFx();
                        break;
                    }
                case RoleBehaviourFxEnum.LevelUp:
                    {
                        LevelUpFx();
                        break;
                    }
                    
                case RoleBehaviourFxEnum.Teleport_Go:
                    {
                        var goObj = GameObjectLib<FxObjectLib>.Instance.Apply("Teleport_Go");
                        goObj.transform.position = this.transform.position;
                        goObj.transform.parent = this.transform;
                        break;
                    }
                case RoleBehaviourFxEnum.Teleport_Reach:
                    {
                        var reachObj = GameObjectLib<FxObjectLib>.Instance.Apply("Teleport_Reach");
                        reachObj.transform.position = this.transform.position;
                        reachObj.transform.parent = this.transform;
                        break;
                    }
                // Reborn, brood and thunder effects are not parented, so they stay at the spot
                // where the role stood when they were triggered.
                case RoleBehaviourFxEnum.RebornFx:
                    {
                        var reachObj = GameObjectLib<FxObjectLib>.Instance.Apply("Monster_RebornFx");
                        reachObj.transform.position = this.transform.position;
                        break;
                    }
                    
                case RoleBehaviourFxEnum.Monster_Brood:
                    {
                        var broodObj = GameObjectLib<FxObjectLib>.Instance.Apply("Monster_BroodFx");
                        broodObj.transform.position = this.transform.position;
                        break;
                    }

                case RoleBehaviourFxEnum.Monster_MurlocSummon:
                    {
                        var hyenaObj = GameObjectLib<FxObjectLib>.Instance.Apply("Monster_MurlocSummonedFx");
                        hyenaObj.transform.position = this.transform.position;
                        hyenaObj.transform.parent = this.transform;
                        break;
                    }

                case RoleBehaviourFxEnum.Monster_Golem:
                    {
                        var golemObj = GameObjectLib<FxObjectLib>.Instance.Apply("Monster_GolemSummon");
                        golemObj.transform.position = this.transform.position;
                        golemObj.transform.parent = this.transform;
                        break;
                    }

                case RoleBehaviourFxEnum.Thunder:
                    {
                        var thunderObj = GameObjectLib<FxObjectLib>.Instance.Apply("Knight_LTZN");
                        thunderObj.transform.position = this.transform.position;
                        break;
                    }

                case RoleBehaviourFxEnum.Pet_Heal:
                    {
                        var healObj = GameObjectLib<FxObjectLib>.Instance.Apply("Pet_HealFx");
                        healObj.transform.position = this.transform.position;
                        healObj.transform.parent = this.transform;
                        break;
                    }
                case RoleBehaviourFxEnum.Gem_Sun:
                    {
                        var sunObj = GameObjectLib<FxObjectLib>.Instance.Apply("Gem_Sun_Fx");
                        sunObj.transform.position = this.transform.position;
                        sunObj.transform.parent = this.transform;
                        break;
                    }

                case RoleBehaviourFxEnum.Pet_ReduceCD:
                    {
                        var reduceObj = GameObjectLib<FxObjectLib>.Instance.Apply("Pet_PureMind_Rabbit_Fx");
                        reduceObj.transform.position = this.transform.position;
                        reduceObj.transform.parent = this.transform;
                        break;
                    }

                case RoleBehaviourFxEnum.Pet_Madness:
                    {
                        var hornObj = GameObjectLib<FxObjectLib>.Instance.Apply("Pet_Madness_RedWolf_Fx");
                        // Raised 0.5 units above the role's base before parenting, so it keeps
                        // that offset as the role moves.
                        hornObj.transform.position = this.transform.position + new Vector3(0, 0.5f, 0);
                        hornObj.transform.parent = this.transform;
                        break;
                    }

                case RoleBehaviourFxEnum.Pet_LastFight:
                    {
                        var goldObj = GameObjectLib<FxObjectLib>.Instance.Apply("Pet_LastFightBuff");
                        goldObj.transform.position = this.transform.position;
                        goldObj.transform.parent = this.transform;
                        break;
                    }

                case RoleBehaviourFxEnum.ChargeFinish:
                    {
                        var tucifinishObj = GameObjectLib<FxObjectLib>.Instance.Apply("Warrior_TuciGetFx");
                        tucifinishObj.transform.position = this.transform.position;
                        tucifinishObj.transform.parent = this.transform;
                        break;
                    }
            }
        }

        /// <summary>
        /// Spawns the drop icon for an equipment slot 0.7 units above the role; Weapon and OHWeapon
        /// also pick a prefab by hero type. Slots or hero types without a case spawn nothing. The
        /// object is not parented, so it stays where the role was.
        /// </summary>
        public void TriggerDropFx(EquipPos _equipPos, MatchedHeroType _heroType)
        {
            GameObject equipObj = null;

            switch (_equipPos)
            {
                case EquipPos.Armour:
                    {
                        equipObj = GameObjectLib<FxObjectLib>.Instance.Apply("DropItem_Armour");
                        equipObj.transform.position = cptRole.transform.position + new Vector3(0, 0.7f, 0);
                        break;
                    }
                case EquipPos.Boots:
                    {
                        equipObj = GameObjectLib<FxObjectLib>.Instance.Apply("DropItem_Boots");
                        equipObj.transform.position = cptRole.transform.position + new Vector3(0, 0.7f, 0);
                        break;
                    }
                case EquipPos.Glove:
                    {
                        equipObj = GameObjectLib<FxObjectLib>.Instance.Apply("DropItem_Glove");
                        equipObj.transform.position = cptRole.transform.position + new Vector3(0, 0.7f, 0);
                        break;
                    }
                case EquipPos.Helmet:
                    {
                        equipObj = GameObjectLib<FxObjectLib>.Instance.Apply("DropItem_Helmet");
                        equipObj.transform.position = cptRole.transform.position + new Vector3(0, 0.7f, 0);
                        break;
                    }
                case EquipPos.Necklace:
                    {
                        equipObj = GameObjectLib<FxObjectLib>.Instance.Apply("DropItem_Necklace");
                        equipObj.transform.position = cptRole.transform.position + new Vector3(0, 0.7f, 0);
                        break;
                    }
                case EquipPos.Ring:
                    {
                        equipObj = GameObjectLib<FxObjectLib>.Instance.Apply("DropItem_Ring");
                        equipObj.transform.position = cptRole.transform.position + new Vector3(0, 0.7f, 0);
                        break;
                    }
                case EquipPos.Weapon:
                    {
                        // Weapon drops differ per class, so the library key comes from both slot
                        // and hero type; for example, Weapon with Mage gives DropItem_Weapon_Mage.
                        switch (_heroType)
                        {
                            case MatchedHeroType.Archer:
                                {
                                    equipObj = GameObjectLib<FxObjectLib>.Instance.Apply("DropItem_Weapon_Archer");
                                    equipObj.transform.position = cptRole.transform.position + new Vector3(0, 0.7f, 0);
                                    break;
                                }
                            case MatchedHeroType.Knight:
                                {
                                    equipObj = GameObjectLib<FxObjectLib>.Instance.Apply("DropItem_Weapon_Knight");
                                    equipObj.transform.position = cptRole.transform.position + new Vector3(0, 0.7f, 0);
                                    break;
                                }
                            case MatchedHeroType.Mage:
                                {
                                    equipObj = GameObjectLib<FxObjectLib>.Instance.Apply("DropItem_Weapon_Mage");
                                    equipObj.transform.position = cptRole.transform.position + new Vector3(0, 0.7f, 0);

                                    break;
                                }
                            case MatchedHeroType.Warrior:
                                {
                                    equipObj = GameObjectLib<FxObjectLib>.Instance.Apply("DropItem_Weapon_Warrior");
                                    equipObj.transform.position = cptRole.transform.position + new Vector3(0, 0.7f, 0);
                                    break;
                                }
                        }
                        break;
                    }
                case EquipPos.OHWeapon:
                    {
                        switch (_heroType)
                        {
                            case MatchedHeroType.Archer:
                                {
                                    equipObj = GameObjectLib<FxObjectLib>.Instance.Apply("DropItem_OHWeapon_Archer");
                                    equipObj.transform.position = cptRole.transform.position + new Vector3(0, 0.7f, 0);
                                    break;
                                }
                            case MatchedHeroType.Knight:
                                {
                                    equipObj = GameObjectLib<FxObjectLib>.Instance.Apply("DropItem_OHWeapon_Knight");
                                    equipObj.transform.position = cptRole.transform.position + new Vector3(0, 0.7f, 0);
                                    break;
                                }
                            case MatchedHeroType.Mage:
                                {
                                    equipObj = GameObjectLib<FxObjectLib>.Instance.Apply("DropItem_OHWeapon_Mage");
                                    equipObj.transform.position = cptRole.transform.position + new Vector3(0, 0.7f, 0);

                                    break;
                                }
                            case MatchedHeroType.Warrior:
                                {
                                    equipObj = GameObjectLib<FxObjectLib>.Instance.Apply("DropItem_OHWeapon_Warrior");
                                    equipObj.transform.position = cptRole.transform.position + new Vector3(0, 0.7f, 0);

                                    break;
                                }
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Spawns a coin 0.7 units above the role, shifted by a random point inside a sphere of
        /// radius 0.2, so several coins dropped at once do not overlap exactly.
        /// </summary>
        private void CoinFx()
        {
            var expObj = GameObjectLib<FxObjectLib>.Instance.Apply("Coin");
            expObj.transform.position = cptRole.transform.position + new Vector3(0.0f, 0.7f, 0.0f)
                                        + UnityEngine.Random.insideUnitSphere * 0.2f;
        }
        /// <summary>
        /// Same placement as CoinFx, with the random jitter, but using the Exp prefab.
        /// </summary>
        private void ExpFx()
        {
            var expObj = GameObjectLib<FxObjectLib>.Instance.Apply("Exp");
            expObj.transform.position = cptRole.transform.position + new Vector3(0.0f, 0.7f, 0.0f)
                                        + UnityEngine.Random.insideUnitSphere * 0.2f;
        }
        /// <summary>
        /// Box drops use the fixed 0.7 offset without random jitter, so consecutive boxes spawn at
        /// the same point.
        /// </summary>
        private void BoxFx()
        {
            var expObj = GameObjectLib<FxObjectLib>.Instance.Apply("Box");
            expObj.transform.position = cptRole.transform.position + new Vector3(0.0f, 0.7f, 0.0f);
        }

        /// <summary>
        /// Pickup effects are placed at the role's base and parented to it so they follow the role
        /// while they play.
        /// </summary>
        private void EatCoinFx()
        {
            var expObj = GameObjectLib<FxObjectLib>.Instance.Apply("EatCoinFx");
            expObj.transform.position = cptRole.transform.position;
            expObj.transform.parent = cptRole.transform;
        }

        private void EatExpFx()
        {
            var expObj = GameObjectLib<FxObjectLib>.Instance.Apply("EatExpFx");
            expObj.transform.position = cptRole.transform.position;
            expObj.transform.parent = cptRole.transform;
        }

        private void EatBoxFx()
        {
            var expObj = GameObjectLib<FxObjectLib>.Instance.Apply("EatBoxFx");
            expObj.transform.position = cptRole.transform.position;
            expObj.transform.parent = cptRole.transform;
        }

        /// <summary>
        /// Unity's bool conversion treats a destroyed levelupFx as false. A new effect is spawned
        /// if the previous one was never created, was destroyed or was deactivated; nothing happens
        /// while it is still active.
        /// </summary>
        private void LevelUpFx()
        {
            if (levelupFx && levelupFx.activeSelf == true) return;
            levelupFx = GameObjectLib<FxObjectLib>.Instance.Apply("LevelUpFx");
            levelupFx.transform.position = cptRole.transform.position;
            levelupFx.transform.parent = this.transform;
        }


        /// <summary>
        /// Starts a lasting buff effect. The count is increased on every call, but the visual
        /// object is created only when Config has an entry for the enum and no object exists yet.
        /// An EffectPos other than Base or Head creates none.
        /// </summary>
        public void StartBuffEffect(RoleBehaviourFxEnum buffFxEnum)
        {
            AddToFxDic(buffFxEnum);
            
            var roleEffectData = Config.Instance.GetRoleEffect(buffFxEnum);
            
            if (roleEffectData != null && !behaviorFxObjDic.ContainsKey(buffFxEnum))
            {
                switch (roleEffectData.EffectPos)
                {
                    case RoleEffectPos.Base:
                        {
                            AddFxObjToBase(roleEffectData.FxObjName, buffFxEnum);
                            break;
                        }
                    case RoleEffectPos.Head:
                        {
                            AddFxObjToHead(roleEffectData.FxObjName, buffFxEnum);
                            break;
                        }
                }
            }
            
            // Stuned also tells the role it is stunned and hides any skill progress bar. This runs
            // on every start, including nested stuns.
            switch(buffFxEnum)
            {
                case RoleBehaviourFxEnum.Stuned:
                    {
                        cptRole.Stuned();
                        HideSkillProgressBar();
                        break;
                    }
            }
        }
        

        /// <summary>
        /// Undoes one StartBuffEffect. The object is recycled, and for Stuned StunedEnd is called,
        /// only once the count has reached zero, so with two overlapping stuns the first call
        /// leaves the role stunned. For an enum that was never started, the zero-count check passes
        /// at once: RemoveFxObj does nothing and, for Stuned, StunedEnd is still called.
        /// </summary>
        public void EndBuffEffect(RoleBehaviourFxEnum buffFxEnum)
        {
            RemoveFromFxDic(buffFxEnum);

            if (!behaviorFxDic.ContainsKey(buffFxEnum))
            {
                RemoveFxObj(buffFxEnum);
            }

            switch (buffFxEnum)
            {
                case RoleBehaviourFxEnum.Stuned:
                    {
                        if (!behaviorFxDic.ContainsKey(buffFxEnum))
                        {
                            cptRole.StunedEnd();
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Hides the skill progress bar and ends each lasting effect whose object is present and
        /// active and whose enum name does not contain Aura. Aura effects, null objects and
        /// inactive objects are left in place.
        /// </summary>
        public void ClearAllFx()
        {
            HideSkillProgressBar();
            // Keys are copied first because EndBuffEffect removes entries from behaviorFxObjDic,
            // and changing a Dictionary while enumerating it throws InvalidOperationException.
            List<RoleBehaviourFxEnum> removeList = new List<RoleBehaviourFxEnum>();
            foreach(var key in behaviorFxObjDic.Keys)
            {
                removeList.Add(key);
            }



            foreach(var key in removeList)
            {
                // Each key gets a single EndBuffEffect call, which lowers its count by one; the
                // object is recycled only if that brings the count to zero.
                if(behaviorFxObjDic[key] != null && behaviorFxObjDic[key].activeSelf
                    && !key.ToString().Contains("Aura"))
                {
                    EndBuffEffect(key);
                }
            }
        }

        /// <summary>
        /// Shows the bar with progress as its fill amount and the remaining time formatted to one
        /// decimal, for example 2.34 becomes 2.3. A progress at or below zero is still written, and
        /// then the bar is hidden at once.
        /// </summary>
        public void ShowSkillProgressBar(float progress, float remainTime)
        {
            if (_skillProgressBar == null)
            {
                // The bar is requested from the UHUDLifeBar singleton for this role only once and
                // is reused afterwards.
                _skillProgressBar = MonoSingleton<UHUDLifeBar>.Instance.NewSkillProgressBar(cptRole);
            }
            _skillProgressBar.gameObject.SetActive(true);
            _skillProgressBar.Bar.fillAmount = progress;

            // LOCAL_TEXT_CS_2 is a localization key, and the formatted time is passed into its
            // text.
            _skillProgressBar.Text.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_2", remainTime.ToString("0.0"));

            if(progress <= 0.0f)
            {
                HideSkillProgressBar();
            }
        }

        /// <summary>
        /// Does nothing if the bar was never created.
        /// </summary>
        private void HideSkillProgressBar()
        {
            if (_skillProgressBar == null)
            {
                return;
            }

            _skillProgressBar.gameObject.SetActive(false);
        }

        /// <summary>
        /// Starts the chain coroutine only if RoleManager reports enemies within the skill's range
        /// and fills rolesInNear. If there are none, nothing plays and no hit is processed.
        /// </summary>
        public void ChainFx(RoleSkillData _skillData, Config.SkillBehaviorData _skillBehaviorData)
        {
            List<RoleCpt> rolesInNear;
            if (Singleton<RoleManager>.Instance.HasEnemyInRange(cptRole, _skillBehaviorData.SkillRange, out rolesInNear, true))
            {
                this.StartCoroutine(ProcessChainFx(rolesInNear, _skillData, _skillBehaviorData));
            }
        }

        /// <summary>
        /// Walks the targets in list order, 0.1 seconds apart. From the second target on, a line
        /// effect is drawn from the previous target's CenterPos to the current one. Every target
        /// gets the hit effect, parented to it, and a skill hit through RoleManagerLogic. With
        /// three targets this gives three hits and two lines, and the coroutine ends after the
        /// third wait.
        /// </summary>
        IEnumerator ProcessChainFx(List<RoleCpt> rolesInNear, RoleSkillData _skillData, Config.SkillBehaviorData _skillBehaviorData)
        {
            RoleCpt formerRoleCpt = null;
            foreach(var roleCpt in rolesInNear)
            {
                if(formerRoleCpt != null)
                {
                    GameObject fxObj = GameObjectLib<FxObjectLib>.Instance.Apply(_skillBehaviorData.FxName);
                    LineRenderer lineRenderer = fxObj.GetComponent<LineRenderer>();
                    // The FxName prefab must carry a LineRenderer; its points are set to the
                    // previous and current target centres.
                    lineRenderer.SetPositions(new Vector3[] { formerRoleCpt.CenterPos, roleCpt.CenterPos });
                }
                formerRoleCpt = roleCpt;

                GameObject hitFx = GameObjectLib<FxObjectLib>.Instance.Apply(_skillBehaviorData.HitFxName);
                if (hitFx != null)
                {
                    hitFx.transform.position = roleCpt.transform.position;
                    hitFx.transform.parent = roleCpt.transform;
                }

                // The hit is sent with this role as the source and the current target as the
                // receiver, together with the behavior data's HitFxFixTime.
                Singleton<StageShell>.Instance.RoleManagerLogic.ProcessSkillHit(new SkillMessage("SkillMessage", this.cptRole, roleCpt, _skillData, _skillBehaviorData.HitFxFixTime));
                
                yield return new WaitForSeconds(0.1f);
            }


        }

        /// <summary>
        /// Shows rounded damage in white. Mathf.Round sends halves to the even number, so 12.5
        /// shows as 12 and 13.5 as 14. Heroes get only the text. Other roles, read as Monster for
        /// their ExtraFx, also get a hit effect at HitedFxPos, a small camera shake and optional
        /// drops. Every role gets the material flash.
        /// </summary>
        private void NormalHitedEffect(float damageAmount)
        {
            damageAmount = Mathf.Round(damageAmount);

            if (cptRole.RoleBehaviorData.RoleType == IxdeZo.Data.RoleAttribType.Hero)
            {
                m_HUDText.NewText(MMUIHelper.GetSNDisplay(damageAmount)
                                , this.transform
                                , Color.white
                                , 70, 40, 1.0f, 0.5f, UGuidance.Up);
            }
            else
            {
                m_HUDText.NewText(MMUIHelper.GetSNDisplay(damageAmount)
                                , this.transform
                                , Color.white
                                , 70, 60, 0.8f, 0.5f, UGuidance.Up);

                var effectObj = GameObjectLib<FxObjectLib>.Instance.Apply("MonsterHitFx");
                effectObj.transform.position = cptRole.HitedFxPos.position;
                effectObj.transform.eulerAngles = cptRole.transform.eulerAngles;
                CameraShake.instance.DoSmallShake();
                // A monster marked for coin or exp drops spills 3 or 4 of that kind per normal
                // hit, since Random.Range with ints excludes its upper bound.
                if ((cptRole as Monster).ExtraFx == Monster.MonsterExtraFx.Coin)
                {
                    cptRole.DropCoinAndRxp(UnityEngine.Random.Range(3, 5), 0);
                }
                else if ((cptRole as Monster).ExtraFx == Monster.MonsterExtraFx.Exp)
                {
                    cptRole.DropCoinAndRxp(0, UnityEngine.Random.Range(3, 5));
                }
            }

            if (_materialCpt != null)
            {
                _materialCpt.HitedFx();
            }
        }

        /// <summary>
        /// Same flow as NormalHitedEffect but in red, with the crit hit effect and the stronger
        /// DoShake. Hero and non-hero text use identical arguments here.
        /// </summary>
        private void CriticalHitedEffect(float damageAmount)
        {
            damageAmount = Mathf.Round(damageAmount);

            if (cptRole.RoleBehaviorData.RoleType == RoleAttribType.Hero)
            {
                m_HUDText.NewText(MMUIHelper.GetSNDisplay(damageAmount)
                                , this.transform
                                , Color.red
                                , 70, 60, 0.8f, 0.5f, UGuidance.Up);
            }
            else
            {
                m_HUDText.NewText(MMUIHelper.GetSNDisplay(damageAmount)
                                , this.transform
                                , Color.red
                                , 70, 60, 0.8f, 0.5f, UGuidance.Up);

                var effectObj = GameObjectLib<FxObjectLib>.Instance.Apply("MonsterCritHitFx");
                effectObj.transform.position = cptRole.HitedFxPos.position;
                effectObj.transform.eulerAngles = cptRole.transform.eulerAngles;
                CameraShake.instance.DoShake();
                // Critical hits drop a fixed 5 coins or 5 exp instead of the random 3 or 4 from a
                // normal hit.
                if ((cptRole as Monster).ExtraFx == Monster.MonsterExtraFx.Coin)
                {
                    cptRole.DropCoinAndRxp(5, 0);
                }
                else if ((cptRole as Monster).ExtraFx == Monster.MonsterExtraFx.Exp)
                {
                    cptRole.DropCoinAndRxp(0, 5);
                }
            }

            if (_materialCpt != null)
            {
                _materialCpt.HitedFx();
            }
        }

        /// <summary>
        /// Shows the localized miss text in yellow. No effect object or material flash is played.
        /// </summary>
        private void HitMissedEffect()
        {
            m_HUDText.NewText(LocalizationHelper.FormatString("LOCAL_TEXT_CS_386")
                                , this.transform
                                , Color.yellow
                                , 70, 60, 0.8f, 0.5f, UGuidance.Up);
        }

        /// <summary>
        /// The int cast truncates rather than rounds, so a heal of 12.9 shows as 12, unlike damage,
        /// which is rounded.
        /// </summary>
        private void HealEffect(float healAmount)
        {
            m_HUDText.NewText(((int)healAmount).ToString()
                                , this.transform
                                , Color.green
                                , 70, 60, 0.8f, 0.5f, UGuidance.Up);
        }

        
        #endregion

        #region Class Function

        /// <summary>
        /// The first start of an enum stores 1; later starts increase the count.
        /// </summary>
        private void AddToFxDic(RoleBehaviourFxEnum fxEnum)
        {
            if (behaviorFxDic.ContainsKey(fxEnum))
            {
                behaviorFxDic[fxEnum]++;
            }
            else
            {
                behaviorFxDic.Add(fxEnum, 1);
            }
        }

        /// <summary>
        /// Counts above 1 are decreased, and a count of 1 removes the key, so a present key always
        /// has a count of at least 1. Unknown keys are ignored.
        /// </summary>
        private void RemoveFromFxDic(RoleBehaviourFxEnum fxEnum)
        {
            if (behaviorFxDic.ContainsKey(fxEnum))
            {
                if (behaviorFxDic[fxEnum] > 1)
                {
                    behaviorFxDic[fxEnum]--;
                }
                else
                {
                    behaviorFxDic.Remove(fxEnum);
                }
            }
        }

        /// <summary>
        /// Small models switch to the _Large variant of the effect when the library has one;
        /// otherwise the plain name is kept. The object goes to HeadPos and is parented to the
        /// role. Dictionary.Add throws if the enum already has an object, so callers check
        /// behaviorFxObjDic first, as StartBuffEffect does.
        /// </summary>
        private void AddFxObjToHead(string objName, RoleBehaviourFxEnum fxEnum)
        {
            if(cptRole.ModelSize == IxdeZo.Data.RoleModelSize.Small)
            {
                if(GameObjectLib<FxObjectLib>.Instance.ContainsObj(objName + "_Large"))
                {
                    objName += "_Large";
                }
            }

            var fxObj = GameObjectLib<FxObjectLib>.Instance.Apply(objName);
            fxObj.transform.position = cptRole.HeadPos.position;
            fxObj.transform.parent = this.transform;
            
            // RemoveFxObj recycles by the object's name, so the name is set to the exact key the
            // object was applied under, including any _Large suffix.
            fxObj.name = objName;
            behaviorFxObjDic.Add(fxEnum, fxObj);
        }

        /// <summary>
        /// Same as AddFxObjToHead, including the _Large choice and the duplicate-key rule, but
        /// placed at the role's base position.
        /// </summary>
        private void AddFxObjToBase(string objName, RoleBehaviourFxEnum fxEnum)
        {
            if (cptRole.ModelSize == IxdeZo.Data.RoleModelSize.Small)
            {
                if (GameObjectLib<FxObjectLib>.Instance.ContainsObj(objName + "_Large"))
                {
                    objName += "_Large";
                }
            }

            var fxObj = GameObjectLib<FxObjectLib>.Instance.Apply(objName);
            fxObj.transform.position = this.transform.position;
            fxObj.transform.parent = this.transform;

            fxObj.name = objName;
            behaviorFxObjDic.Add(fxEnum, fxObj);
        }

        /// <summary>
        /// Returns the enum's object to the library pool under its name and forgets it; an enum
        /// with no object is ignored.
        /// </summary>
        private void RemoveFxObj(RoleBehaviourFxEnum fxEnum)
        {
            if (!behaviorFxObjDic.ContainsKey(fxEnum))
            {
                return;
            }
            GameObjectLib<FxObjectLib>.Instance.Recycle(behaviorFxObjDic[fxEnum].name, behaviorFxObjDic[fxEnum]);
            behaviorFxObjDic.Remove(fxEnum);
        }

        /// <summary>
        /// Hides lasting effects by moving them to a height of 10000 instead of deactivating them.
        /// They stay registered, and ClearAllFx still treats them as active.
        /// </summary>
        public void HideAllFx()
        {
            foreach (var item in behaviorFxObjDic.Values)
            {
                if (item != null)
                {
                    item.transform.position = new Vector3(0, 10000, 0);
                }
            }
        }

        /// <summary>
        /// Brings every lasting effect back to the role's base position, including those first
        /// placed at HeadPos, since their original offset is not stored.
        /// </summary>
        public void ShowAllFx()
        {
            foreach (var item in behaviorFxObjDic.Values)
            {
                if (item != null)
                {
                    item.transform.position = this.transform.position;
                }
            }
        }

        #endregion
    }
}
