/*
 * Guild technology window: two vertical chains of tech nodes, one per bonus type, built from
 * GuildDataManager's current guild status, plus a detail panel for the selected node. On every
 * open, RefreshScrollView creates the node objects once and afterwards only re-initializes them.
 * When nothing is selected, it scrolls toward a row picked from the guild's progress, then
 * redraws. Events on the "Data" channel drive the rest: a chosen tech highlights its node and
 * fills the panel, a learned tech refreshes the lists, and guild data and gold changes update the
 * labels. Learning runs local checks on gold, guild level, ownership and the previous level before
 * asking the manager.
 */
using FensaVel.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Scripting;
using IxdeZo.UI;
using IxdeZo.Data;


namespace IxdeZo.UI
{
    [Preserve]
    public class GuildTechWindowUI : MMUIBaseWindow
    {
        /// <summary>
        /// Node i is built from HPTechDataList[i]; the learn check reads the previous level at
        /// index techLevel - 2, which presumes index i holds level i + 1.
        /// </summary>
        public List<GameObject> HPTechObjList = new List<GameObject>();  //技能列表的对象数组
        public List<GameObject> DMGTechObjList = new List<GameObject>();  //技能列表的对象数组
        /// <summary>
        /// Prefab cloned once per node; it needs a GuildTechItemUI component, since every node is
        /// driven through one.
        /// </summary>
        public GameObject techItem;  //技能单元
        /// <summary>
        /// Prefab cloned between consecutive nodes of a column, so a column of n nodes gets n - 1
        /// arrows.
        /// </summary>
        public GameObject downArrow; //箭头
        UIScrollView techScroll;  // 滚动视图
        GameObject itemParent; //滚动视图子对象

        UISprite guildIcon; //工会军旗图标
        UILabel HPbonusLabel;  //集体HP加成
        UILabel DMGbonusLabel;  //集体DMG加成
        GameObject btn_help;  //帮助
        GameObject btn_learn;  //学习
        UILabel learnCost;  //学习花费金币
        GameObject emptyInfo;  //空信息

        GameObject btn_back;
        GameObject btn_guildGold;
        UILabel curGuildGold;
        //右边
        GameObject rightPart;  //整个右边
        UISprite curTech;  //科技图标
        UISprite curTechK;  //科技K图
        UILabel curTechName;  //科技名字
        UILabel curTechDes;  //科技描述
        /// <summary>
        /// When null, RefreshUI shows the empty-info placeholder, the learn button does nothing and
        /// RefreshScrollView moves the scroll view.
        /// </summary>
        public GuildTechItemData curTechData;  //当前技能的数据

        /// <summary>
        /// Every widget is found by its child name, so renaming one in the prefab breaks its lookup
        /// here.
        /// </summary>
        public override void LoadContent()
        {
            techScroll = MMUIHelper.FindDeepChild(gameObject, "techScroll").gameObject.GetComponent<UIScrollView>();
            itemParent = MMUIHelper.FindDeepChild(gameObject, "itemParent").gameObject;
            guildIcon = MMUIHelper.FindDeepChild(gameObject, "guildIcon").gameObject.GetComponent<UISprite>();
            HPbonusLabel = MMUIHelper.FindDeepChild(gameObject, "hplabel").gameObject.GetComponent<UILabel>();
            DMGbonusLabel = MMUIHelper.FindDeepChild(gameObject, "dmglabel").gameObject.GetComponent<UILabel>();
            learnCost = MMUIHelper.FindDeepChild(gameObject, "goldLabel").gameObject.GetComponent<UILabel>();
            btn_back = MMUIHelper.FindDeepChild(gameObject, "btn_back").gameObject;
            btn_guildGold = MMUIHelper.FindDeepChild(gameObject, "btn_curGuildGold").gameObject;
            curGuildGold = MMUIHelper.FindDeepChild(gameObject, "ggoldLabel").gameObject.GetComponent<UILabel>();
            curTech = MMUIHelper.FindDeepChild(gameObject, "selectedIcon").gameObject.GetComponent<UISprite>();
            curTechK = MMUIHelper.FindDeepChild(gameObject, "selectedK").gameObject.GetComponent<UISprite>();
            curTechName = MMUIHelper.FindDeepChild(gameObject, "name").gameObject.GetComponent<UILabel>();
            curTechDes = MMUIHelper.FindDeepChild(gameObject, "des").gameObject.GetComponent<UILabel>();
            btn_help = MMUIHelper.FindDeepChild(gameObject, "btn_help").gameObject;
            btn_learn = MMUIHelper.FindDeepChild(gameObject, "btn_learn").gameObject;
            rightPart = MMUIHelper.FindDeepChild(gameObject, "rightPart").gameObject;
            emptyInfo = MMUIHelper.FindDeepChild(gameObject, "emptyInfo").gameObject;
        }

        public override void OnInitialize()
        {
            base.OnInitialize();

            // The listener is added once at initialization, not on each open; EventHandler then
            // filters by the window's active state.
            Register("Data");

            //按键
            UIEventListener.Get(btn_back).onClick = OnBackButtonClick;
            UIEventListener.Get(btn_help).onClick = OnHelpButtonClick;
            UIEventListener.Get(btn_learn).onClick = OnLearnButtonClick;
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            //初始化列表

            RefreshScrollView();
        }

        # region 监听事件
        //监听事件
        public void Register(string type)
        {
            Singleton<MessageManager>.Instance.AddListener(EventHandler, type);
        }

        public void Obsolete()
        {

        }

        /// <summary>
        /// Each key is tested independently. Events that arrive while this object is inactive are
        /// dropped, and the next open redraws from the manager's data instead.
        /// </summary>
        public void EventHandler(string key, Hashtable hash)
        {
            if (this.gameObject.activeSelf)
            {
                if (key == "ChooseAnTech")
                {
                    // The selected node's data is expected under newValue.
                    ChooseATech(hash["newValue"] as GuildTechItemData);
                }

                if (key == "learnNewGuildTech")
                {
                    RefreshScrollView();
                }

                if (key == "RefreshGuildData")
                {
                    RefreshUI();
                }

                if (key == "GuildGold")
                {
                    // The gold label takes newValue's string form directly, without asking the
                    // manager.
                    curGuildGold.text = hash["newValue"].ToString();
                }

            }
        }

        /// <summary>
        /// Nodes are matched by level and bonus type rather than by reference, so after a refresh
        /// re-initializes the nodes the selection still lights the right one. Every node in both
        /// lists is faded first and only matches shine, then the panel is redrawn.
        /// </summary>
        private void ChooseATech(GuildTechItemData data)
        {
            curTechData = data;

            foreach (GameObject thisObj in DMGTechObjList)
            {
                thisObj.GetComponent<GuildTechItemUI>().FadeK();
                if (thisObj.GetComponent<GuildTechItemUI>().thisData.techLevel == this.curTechData.techLevel
                    && thisObj.GetComponent<GuildTechItemUI>().thisData.bonusType == curTechData.bonusType)
                {
                    thisObj.GetComponent<GuildTechItemUI>().ShineK();
                }
            }
   
            foreach (GameObject thisObj in HPTechObjList)
            {
                thisObj.GetComponent<GuildTechItemUI>().FadeK();
                if (thisObj.GetComponent<GuildTechItemUI>().thisData.techLevel == this.curTechData.techLevel
                    && thisObj.GetComponent<GuildTechItemUI>().thisData.bonusType == curTechData.bonusType)
                {
                    thisObj.GetComponent<GuildTechItemUI>().ShineK();
                }
            }

            RefreshUI();
        }
        #endregion

        #region 按键
        void OnBackButtonClick(GameObject btn)
        {
            // Closing this window and opening the guild main window replaces one with the other.
            Singleton<MMUIManager>.Instance.CloseWindow("GuildTechWindow");
            Singleton<MMUIManager>.Instance.OpenWindow("GuildMainWindow");
        }

        void OnHelpButtonClick(GameObject btn)
        {
            MessageHelper.ShowNormalText(LocalizationHelper.FormatString("LOCAL_TEXT_CS_612"), LocalizationHelper.FormatString("LOCAL_TEXT_CS_613"));  
        }

        /// <summary>
        /// Checks run in this order and stop at the first failure, each with its own message:
        /// enough guild gold, guild level at least techLevel, not yet purchased, previous level
        /// owned. A level 3 HP tech, for example, looks at HPTechDataList[1], the level 2 node;
        /// level 1 has no prerequisite.
        /// </summary>
        void OnLearnButtonClick(GameObject btn)
        {
            //判断花费够不够，公会等级够不够，是否已学习，前一级是否已学习
            if (curTechData == null)
            {
                return;
            }
            if (Singleton<GuildDataManager>.Instance.MyGuildGoldNumber < curTechData.costGold)
            {
                MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_614") });  
                return;
            }
            if (Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.BasicGuildData.GuildLevel < curTechData.techLevel)
            {
                MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_615") }); 
                return;
            }
            if (curTechData.isPurchased == true)
            {
                MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_616") }); 
                return;
            }
            // Any bonus type other than HitPoint uses the damage list for its prerequisite.
            if (curTechData.bonusType == GuildTechBonusType.HitPoint)
            {
                if (curTechData.techLevel > 1)
                {
                    if (Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.TechInfo.HPTechDataList[curTechData.techLevel - 2].isPurchased == false)
                    {
                        MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_617") }); 
                        return;
                    }
                }
            }
            else
            {
                if (curTechData.techLevel > 1)
                {
                    if (Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.TechInfo.DMGTechDataList[curTechData.techLevel - 2].isPurchased == false)
                    {
                        MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_617") }); 
                        return;
                    }
                }
            }

            // The manager is told which tech is being learned before the request; the bonus type
            // is sent by its enum name.
            Singleton<GuildDataManager>.Instance.LearningTech = curTechData;
            Singleton<GuildDataManager>.Instance.LearnNewGuildTech(curTechData.techLevel, curTechData.bonusType.ToString());
        }
        #endregion
    
        //刷新界面
        void RefreshUI()
        {
            GuildStatusInfo thisInfo = Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus;
            // The guild icon sprite name is a fixed prefix followed by the guild's icon ID.
            guildIcon.spriteName = "5.8_tb_" + thisInfo.BasicGuildData.GuildIconID.ToString();
            HPbonusLabel.text = "+" + (Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.TechInfo.HPbonusValue * 100f).ToString() + "%";
            DMGbonusLabel.text = "+" + (Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.TechInfo.DMGbonusValue * 100f).ToString() + "%";
            curGuildGold.text = Singleton<GuildDataManager>.Instance.MyGuildGoldNumber.ToString();

            // The panel defaults to the placeholder and swaps only when a tech is selected.
            rightPart.SetActive(false);
            emptyInfo.SetActive(true);
            if (curTechData != null)
            {
                rightPart.SetActive(true);
                emptyInfo.SetActive(false);
                //右边信息
                if (curTechData.bonusType == GuildTechBonusType.HitPoint)
                {
                    // The icon name carries the column and the level, for example kj_1_3 for HP
                    // level 3.
                    curTech.spriteName = "kj_1_" + curTechData.techLevel.ToString();
                }
                else
                {
                    curTech.spriteName = "kj_2_" + curTechData.techLevel.ToString();
                }
                // The frame sprite is chosen by level range: below 4, 4 to 6, and 7 and above.
                if (curTechData.techLevel < 4)
                {
                    curTechK.spriteName = "kuang_2";
                }
                else if (curTechData.techLevel < 7)
                {
                    curTechK.spriteName = "kuang_3";
                }
                else
                {
                    curTechK.spriteName = "kuang_4";
                }

                // A bonus type other than HitPoint or Damage leaves the name and description
                // unchanged.
                if (curTechData.bonusType == GuildTechBonusType.HitPoint)
                {
                    curTechName.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_177", curTechData.techLevel.ToString());  
                    // The value is scaled to a percentage, so 0.5 is passed as 50.
                    curTechDes.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_178", ((float)curTechData.value * 100).ToString());  
                }
                else if (curTechData.bonusType == GuildTechBonusType.Damage)
                {
                    curTechName.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_179", curTechData.techLevel.ToString());  
                    curTechDes.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_180", ((float)curTechData.value * 100).ToString());  
                }
                // Owned tech shows a localized text in place of the gold cost.
                if (curTechData.isPurchased == true)
                {
                    learnCost.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_181");  
                }
                else
                {
                    learnCost.text = curTechData.costGold.ToString();
                }
            }
        }

        //刷新列表
        void RefreshScrollView()
        {
            if (HPTechObjList.Count == 0)
            {
                //初始化
                for (int i = 0; i < Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.TechInfo.HPTechDataList.Count; i++)
                {
                    GameObject techObj = GameObject.Instantiate(this.techItem) as GameObject;
                    // Assigning transform.parent keeps world scale and position, so the local
                    // values are reset right after.
                    techObj.transform.parent = itemParent.transform;
                    techObj.transform.localScale = new Vector3(1f, 1f, 1f);
                    // The HP column sits at x -218 and the damage column at x -18. Node i is at y
                    // 230 - 200i, for example node 2 at -170.
                    techObj.transform.localPosition = new Vector3(-218f, 230f - i * 200, 0f);
                    techObj.GetComponent<GuildTechItemUI>().InitThisItem(Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.TechInfo.HPTechDataList[i]);
                    if (i > 0)
                    {
                        //初始化箭头
                        GameObject arrow = GameObject.Instantiate(this.downArrow) as GameObject;
                        arrow.transform.parent = itemParent.transform;
                        arrow.transform.localScale = new Vector3(1f, 1f, 1f);
                        // Arrow i sits at 330 - 200i, midway between node i-1 and node i; for i =
                        // 2 that is -70, between 30 and -170.
                        arrow.transform.localPosition = new Vector3(-218f, 330f - i * 200, 0f);
                    }
                    HPTechObjList.Add(techObj);
                }
            }
            else
            {
                //刷新
                for (int i = 0; i < HPTechObjList.Count; i++)
                {
                    HPTechObjList[i].GetComponent<GuildTechItemUI>().InitThisItem(Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.TechInfo.HPTechDataList[i]);
                }
            }
            
            if (DMGTechObjList.Count == 0)
            {
                //初始化
                for (int i = 0; i < Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.TechInfo.DMGTechDataList.Count; i++)
                {
                    GameObject techObj = GameObject.Instantiate(this.techItem) as GameObject;
                    techObj.transform.parent = itemParent.transform;
                    techObj.transform.localScale = new Vector3(1f, 1f, 1f);
                    techObj.transform.localPosition = new Vector3(-18f, 230f - i * 200, 0f);
                    techObj.GetComponent<GuildTechItemUI>().InitThisItem(Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.TechInfo.DMGTechDataList[i]);
                    if (i > 0)
                    {
                        //初始化箭头
                        GameObject arrow = GameObject.Instantiate(this.downArrow) as GameObject;
                        arrow.transform.parent = itemParent.transform;
                        arrow.transform.localScale = new Vector3(1f, 1f, 1f);
                        arrow.transform.localPosition = new Vector3(-18, 330f - i * 200, 0f);
                    }
                    DMGTechObjList.Add(techObj);
                }
            }
            else
            {
                //刷新
                for (int i = 0; i < DMGTechObjList.Count; i++)
                {
                    DMGTechObjList[i].GetComponent<GuildTechItemUI>().InitThisItem(Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.TechInfo.DMGTechDataList[i]);
                }
            }
            
            // With no selection, the view springs to row x, the lowest of next HP level, next
            // damage level and guild level. HP level 3, damage level 1 and guild level 5 give x =
            // 2, so the target y is -220 + 400 = 180.
            if (curTechData == null)
            {
                //初始化滚动视图
                int x = 1;
                int hpValue = Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.TechInfo.myHPTechLevel + 1;
                int dmgValue = Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.TechInfo.myDMGTechLevel + 1;
                int levelValue = Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.BasicGuildData.GuildLevel;
                x = hpValue;
                if (dmgValue < x)
                {
                    x = dmgValue;
                }
                if (levelValue < x)
                {
                    x = levelValue;
                }
                // SpringPanel is added on first use and re-enabled each time so it animates toward
                // the new target.
                if (techScroll.gameObject.GetComponent<SpringPanel>() == null)
                {
                    techScroll.gameObject.AddComponent<SpringPanel>();
                }
                techScroll.gameObject.GetComponent<SpringPanel>().target = new Vector3(0, (-220 + 200 * x), 0);
                techScroll.gameObject.GetComponent<SpringPanel>().enabled = true;
            }

            //刷新UI
            if (curTechData != null)
            {
                ChooseATech(curTechData);
            }
            else
            {
                RefreshUI();
            }
            
        }

    }
}
