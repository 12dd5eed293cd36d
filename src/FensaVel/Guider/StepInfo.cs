/*
 * Runs one tutorial step. Start stores the end callback, then Prepare clears and raises the shared
 * guider panel and applies step-specific skill grants, and Run loads the step's prefab into that
 * panel and hooks the named buttons. Event-trigger guiders hand the button hookup to a
 * GuiderPolling object; other guiders hook the buttons at once. Buttons outside the prefab are
 * lifted onto the guider panel and their old parents remembered. Clicking any hooked button calls
 * End, which puts the buttons back, clears the panel and passes this step to the stored callback.
 */
namespace FensaVel.Guider
{
    using System.Collections.Generic;
    using IxdeZo.Skill;
    using UnityEngine;
    using IxdeZo.Data;
    using IxdeZo;
    using FensaVel.UI;

    /// <summary>
    /// 步骤信息（开始和结束等）
    /// </summary>
    public class StepInfo
    {
        /// <summary>
        /// Maps each hooked button to its original parent, or to null when it stayed in place;
        /// HandleButtonEvent fills it and End reads it to unhook and restore every button.
        /// </summary>
        private Dictionary<GameObject, Transform> cachedParentDic = new Dictionary<GameObject, Transform>();
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="data">数据</param>
        public StepInfo(StepData data)
        {
            StepId = data.StepId;
            PrefabPath = data.PrefabPath;
            StepIdInGuider = data.StepIdInGuider;
            // Split does no trimming: "btnA, btnB" yields "btnA" and " btnB", and the second name
            // must then match an object name that starts with a space.
            ButtonNames = data.ButtonNames.Split(',');
        }

        /// <summary>
        /// 步骤编号
        /// </summary>
        public int StepId { get; private set; }
        /// <summary>
        /// 需要显示的按钮名字
        /// </summary>
        public string[] ButtonNames { get; private set; }
        /// <summary>
        /// 这一步所对应的预设路径，例如：Guider/item/xxx
        /// </summary>
        public string PrefabPath { get; private set; }
        /// <summary>
        /// 该步骤在引导中的步骤Id
        /// </summary>
        public int StepIdInGuider { get; private set; }
        /// <summary>
        /// 步骤结束后的方法
        /// </summary>
        public StepEndDelegate OnEnd { get; private set; }
        
        /// <summary>
        /// 属于哪个引导器
        /// </summary>
        public BaseGuider BelongedGuider { get; set; }

        /// <summary>
        /// 开始步骤
        /// </summary>
        /// <param name="onStepEnd">步骤结束后的处理</param>
        public void Start(StepEndDelegate onStepEnd)
        {
            OnEnd = onStepEnd;
            // Prepare must come first because it destroys every child of the guider panel, which
            // would also remove the prefab that Run instantiates.
            Prepare();
            Run();
        }

        /// <summary>
        /// Sets the panel's sorting order to the highest open UI order plus 15, so 40 becomes 55
        /// and the tutorial draws over every window.
        /// </summary>
        private void Prepare()
        {
            // Cleared here rather than in End, so each Start begins with no remembered buttons.
            cachedParentDic.Clear();
            //需要显示位于最上层的Panel上
            GuiderManager.Instance.GuiderPanel.gameObject.SetActive(true);
            //清空所有
            MMUIHelper.DestroyAllChildren(GuiderManager.Instance.GuiderPanel);
            //特定步骤要进行相应的处理
            HandleSpecialPrepare();
            //sortingOrder
            GuiderManager.Instance.GuiderPanel.GetComponent<UIPanel>().sortingOrder = MMUIManager.Instance.GetMaxUISortOrder() + 15;
        }

        private void Run()
        {
            // Loads from Resources below the Guider prefab folder, so a PrefabPath of "item/x"
            // resolves to NewResource/Prefab/Guider/item/x; the copy is then reset to an identity
            // local transform under the panel.
            Transform stepBg = ((GameObject)GameObject.Instantiate(Resources.Load("NewResource/Prefab/Guider/"+PrefabPath))).transform;
            stepBg.SetParent(GuiderManager.Instance.GuiderPanel);
            stepBg.transform.localPosition = Vector3.zero;
            stepBg.transform.localRotation = Quaternion.identity;
            stepBg.transform.localScale = Vector3.one;
            //检查该物体是否有UIAdjust需要挂载适配
            if (stepBg.GetComponent<UIAdjust>() != null)
            {
                stepBg.GetComponent<UIAdjust>().Adjust();
            }
            // Only the first button name is used to find the IGuiderLogic. The polling object
            // receives that logic and a callback that hooks all the buttons, instead of the
            // buttons being hooked now.
            if(BelongedGuider.GType == GuiderType.EventTrigger)
            {
                System.Action handleBut = new System.Action(()=>{
                    HandleButtonEvent(stepBg);
                });
                GuiderPolling polling = new GameObject().AddComponent<GuiderPolling>();
                string buttonName = ButtonNames[0];
                GameObject go = GameObject.Find(buttonName);
                IGuiderLogic logic = go.GetComponentInParent<IGuiderLogic>();
                if(logic != null)
                {
                    polling.StartPolling(logic, handleBut);
                }
                else
                {
                    Debug.Log("在该步骤对应的按钮逻辑中未找到IGuiderLogic");
                }
            }
            else
            {
                //处理按钮事件
                HandleButtonEvent(stepBg);
            }
        }
        
        private void HandleButtonEvent(Transform stepBg)
        {
            // Defers the hookup through TimeHelper with a delay argument of 1, so the buttons are
            // looked up after the step prefab has been placed.
            TimeHelper.StartDelayAction(() => {
                //需要高亮的按钮
                for (int i = 0; i < ButtonNames.Length; i++)
                {
                    string buttonName = ButtonNames[i];
                    // GameObject.Find returns only active objects, so a hidden or missing button
                    // is logged and skipped and is neither hooked nor recorded.
                    GameObject btn = GameObject.Find(buttonName);
                    if (btn == null)
                    {
                        Debug.LogError("教程按钮未找到！---------------------------");
                        continue;
                    }

                    // Every found button gets End, so a click on any one of them ends the step.
                    UIEventListener.Get(btn).onClick += End;

                    bool isInside = IsButtonInside(stepBg, btn);
                    if (!isInside)
                    {
                        // A button with no same-named copy inside the prefab is moved onto the
                        // guider panel so it shows above the overlay. A name repeated in
                        // ButtonNames makes Add throw, because that object is already a key.
                        cachedParentDic.Add(btn, btn.transform.parent);
                        //挪出来
                        btn.transform.SetParent(GuiderManager.Instance.GuiderPanel);
                        //让其状态一致
                        btn.SetActive(false);
                        // Turning the button off and then on right after the move runs its disable
                        // and enable handlers again under the new parent.
                        btn.SetActive(true);
                    }
                    else
                    {
                        cachedParentDic.Add(btn, null);
                    }
                }
            }, 1);
        }

        private void End(GameObject button)
        {
            //让按钮归位
            if (cachedParentDic.Count > 0)
            {
                foreach (KeyValuePair<GameObject,Transform> item in cachedParentDic)
                {
                    GameObject go = item.Key;
                    // Unhooks every recorded button, not only the clicked one, so none of them
                    // keeps calling this step's End.
                    UIEventListener.Get(go).onClick -= End;
                    // Null means the button never moved, so only moved buttons are returned to
                    // their cached parents.
                    if (item.Value != null)
                    {
                        go.transform.SetParent(item.Value);
                        //让其状态一致
                        go.SetActive(false);
                        go.SetActive(true);
                    }
                }
            }
            //之后清空对应的预设
            MMUIHelper.DestroyAllChildren(GuiderManager.Instance.GuiderPanel);

            if (OnEnd != null)
            {
                OnEnd(this);
            }
        }

        /// <summary>
        /// Steps 17, 18 and 19 each grant the current hero a copy of the first, second or third
        /// skill in its hero list and equip it in slot 1, 2 or 3. Each then sets that skill's
        /// remaining cooldown to 0 so it can be used at once. Any other step id does nothing, and
        /// the list must hold at least as many entries as the index used.
        /// </summary>
        private void HandleSpecialPrepare()
        {
            //特殊的步骤id
            switch (StepId)
            {
                case 1:
                    break;
                case 17:
                    System.Collections.Generic.List<SkillInfo> skillList1 = SkillManager.Instance.GetHeroAllSkillList(IxdeZo.User.Me.CurHero.HeroType);
                    SkillInfo initSkill1 = skillList1[0].GetCopy();
                    IxdeZo.User.Me.CurHero.GainSkill(initSkill1);
                    IxdeZo.User.Me.CurHero.EquipSkill(1, initSkill1);

                    // The role skill entry picked is the one whose base SkillID equals the granted
                    // copy's Id.
                    RoleSkillData roleSkillData1 = RoleDataManager.Me.Skills.Find((RoleSkillData rsData) =>
                    {
                        return rsData.SkillBaseData.SkillID == initSkill1.Id;
                    });

                    roleSkillData1.SkillCDRemain = 0;
                    break;
                case 18:
                    System.Collections.Generic.List<SkillInfo> skillList2 = SkillManager.Instance.GetHeroAllSkillList(IxdeZo.User.Me.CurHero.HeroType);
                    SkillInfo initSkill2 = skillList2[1].GetCopy();
                    IxdeZo.User.Me.CurHero.GainSkill(initSkill2);
                    IxdeZo.User.Me.CurHero.EquipSkill(2, initSkill2);

                    RoleSkillData roleSkillData2 = RoleDataManager.Me.Skills.Find((RoleSkillData rsData) =>
                    {
                        return rsData.SkillBaseData.SkillID == initSkill2.Id;
                    });

                    roleSkillData2.SkillCDRemain = 0;
                    break;
                case 19:
                    System.Collections.Generic.List<SkillInfo> skillList3 = SkillManager.Instance.GetHeroAllSkillList(IxdeZo.User.Me.CurHero.HeroType);
                    SkillInfo initSkill3 = skillList3[2].GetCopy();
                    IxdeZo.User.Me.CurHero.GainSkill(initSkill3);
                    IxdeZo.User.Me.CurHero.EquipSkill(3, initSkill3);

                    RoleSkillData roleSkillData3 = RoleDataManager.Me.Skills.Find((RoleSkillData rsData) =>
                    {
                        return rsData.SkillBaseData.SkillID == initSkill3.Id;
                    });

                    roleSkillData3.SkillCDRemain = 0;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Soft guiders always count as inside, so their buttons are never moved. Other guiders
        /// search the prefab's descendants for an object with the button's exact name.
        /// </summary>
        private bool IsButtonInside(Transform bg, GameObject button)
        {
            if(BelongedGuider.GType == GuiderType.Soft)
            {
                return true;
            }
            Transform buttonTrans = MMUIHelper.FindDeepChild(bg.gameObject, button.name);
            return buttonTrans != null;
        }
    }
}
