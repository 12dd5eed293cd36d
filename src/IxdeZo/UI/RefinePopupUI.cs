/*
 * An equipment refining window for one equipment piece, whose refine state comes from the hero's
 * PosRefineData, keyed by the equipment's slot. RefreshUI chooses one of three layouts: full max
 * level (current totals only), rank-up (material list and rank-up cost) or normal refine
 * (next-level preview and gold cost). The refine, one-tap refine and rank-up buttons check their
 * conditions, call the matching hero method and call RefreshUI again, so the display always
 * rebuilds from fresh hero data. The window also refreshes on the "diamondTipsgo" key of the
 * "Data" channel while it is active.
 */
using System;
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

namespace IxdeZo.UI
{
    public class RefinePopupUI : MMUIBaseWindow
    {
        #region ui
        /// <summary>
        /// Its height is switched by RefreshUI: 473 for the rank-up layout, 363 otherwise.
        /// </summary>
        private UISprite outBg;

        /// <summary>
        /// Parent of the refine and one-tap buttons. Hidden in the rank-up layout, so those buttons
        /// are unreachable there.
        /// </summary>
        private GameObject normalRefine;
        private GameObject rankUpRefine;
        
        private GameObject btn_close;
        private GameObject btn_oneKeyRefine;
        private GameObject btn_refine;
        private GameObject btn_rankUp;
        //装备图标
        private UISprite eIcon;
        private UISprite eFrame;
        //装备名字
        private UILabel label_eTitle;

        private UILabel label_refineLevelDes;
        private UILabel label_curLevel;
        private UILabel label_nextLevel;
        private GameObject levelArrow;

        //底部各属性
        private Transform slAttriList;
        /// <summary>
        /// Holds the material rows built by CreateItemNeedUI. It lives under rankUpRefine.
        /// </summary>
        private Transform itemNeedList;

        private UILabel label_refineCost;
        private UILabel label_rankUpCost;
        #endregion

        #region prefab/动态UI

        /// <summary>
        /// Both prefabs are assigned in the inspector. They must carry SLAttriRefineUI and
        /// rankUpItemUI respectively.
        /// </summary>
        [SerializeField]
        private GameObject slAttriPrefab;          //属性名+ 属性值

        [SerializeField]
        private GameObject itemNeedPrefab;  //突破所需材料
        #endregion

        private EquipInfo thisEquipInfo;           //当前装备数据
        /// <summary>
        /// Re-read from the hero on every RefreshUI, so after a level-up it always reflects the
        /// hero's current data.
        /// </summary>
        private RefineInfo thisRefineInfo;         //当前精炼数据


        /// <summary>
        /// OnInitialize registers with "Data". Each call adds another listener on the given
        /// channel.
        /// </summary>
        public void Register(string type)
        {
            MessageManager.Instance.AddListener(EventHandler, type);
        }

        public void Obsolete()
        {

        }

        public void EventHandler(string key, System.Collections.Hashtable hash)
        {
            // Events that arrive while the window is hidden are ignored and do not refresh it.
            if (this.gameObject.activeSelf)
            {
                if (key == "diamondTipsgo")
                {
                    RefreshUI();
                }
            }
        }
        #region 主窗口基类

        public override void LoadContent()
        {
            base.LoadContent();

            outBg = MMUIHelper.FindDeepChild<UISprite>(gameObject, "bg");
            btn_close = MMUIHelper.FindDeepChild(this.gameObject, "btn_close").gameObject;
            eIcon = MMUIHelper.FindDeepChild<UISprite>(gameObject, "eIcon");
            // The frame is searched under the icon, not the whole window.
            eFrame = MMUIHelper.FindDeepChild<UISprite>(eIcon.gameObject, "eFrame");
            label_eTitle = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_eTitle");

            // The refineLevel object itself is the description label. The current and next levels
            // and the arrow are its children.
            GameObject refineLevel = MMUIHelper.FindDeepChild(gameObject, "refineLevel").gameObject;
            label_refineLevelDes = refineLevel.GetComponent<UILabel>();
            label_curLevel = MMUIHelper.FindDeepChild<UILabel>(refineLevel, "label_curLevel");
            label_nextLevel = MMUIHelper.FindDeepChild<UILabel>(refineLevel, "label_nextLevel");
            levelArrow = MMUIHelper.FindDeepChild(refineLevel, "arrow").gameObject;

            
            slAttriList = MMUIHelper.FindDeepChild(gameObject, "slAttriList");

            normalRefine = MMUIHelper.FindDeepChild(gameObject, "normalRefine").gameObject;
            btn_oneKeyRefine = MMUIHelper.FindDeepChild(normalRefine, "btn_oneKeyRefine").gameObject;
            btn_refine = MMUIHelper.FindDeepChild(normalRefine, "btn_refine").gameObject;
            // Both cost labels are named "label_cost", so each is found by searching under its own
            // button.
            label_refineCost = MMUIHelper.FindDeepChild<UILabel>(btn_refine, "label_cost");

            rankUpRefine = MMUIHelper.FindDeepChild(gameObject, "rankUpRefine").gameObject;
            btn_rankUp = MMUIHelper.FindDeepChild(rankUpRefine, "btn_rankUp").gameObject;
            itemNeedList = MMUIHelper.FindDeepChild(rankUpRefine, "itemList");
            label_rankUpCost = MMUIHelper.FindDeepChild<UILabel>(btn_rankUp, "label_cost");
        }
        #endregion
        #region
        public override void OnInitialize()
        {
            base.OnInitialize();

            Register("Data");

            // Closing deactivates the GameObject; the UI manager then counts the window closed.
            UIEventListener.Get(btn_close).onClick=delegate(GameObject a) { gameObject.SetActive(false); };
            UIEventListener.Get(btn_refine).onClick = RefineEquip;
            UIEventListener.Get(btn_rankUp).onClick = RefineRankUp;
            UIEventListener.Get(btn_oneKeyRefine).onClick = OneKeyRefine;
        }

        public override void OnDestroy()
        {
            MessageManager.Instance.RemoveListener(EventHandler, "Data");
        }

        public override void OnWindowOpen(System.Collections.Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);

            // "EquipInfo" is required. Without it an error is logged and the previous equipment
            // stays shown.
            if (hash.ContainsKey("EquipInfo"))
            {
                SetEquipInfo(hash["EquipInfo"] as EquipInfo);
            }
            else
            {
                Debug.LogError("精炼窗口必须指定装备");
            }
        }

        #endregion

        /// <summary>
        /// Public so the shown equipment can be switched without reopening the window. It always
        /// rebuilds the display.
        /// </summary>
        public void SetEquipInfo(EquipInfo equip)
        {
            thisEquipInfo = equip;
            RefreshUI();
        }

        #region 内部方法
        void RefreshUI()
        {
            // Old attribute rows are destroyed first so repeated refreshes do not stack rows.
            // Material rows are cleared in CreateItemNeedUI instead.
            MMUIHelper.DestroyAllChildren(slAttriList);
            
            eIcon.spriteName = EquipUIUtil.GetEquipSpriteName(thisEquipInfo);
            eFrame.spriteName = EquipUIUtil.GetEquipFrameSpriteName(thisEquipInfo);

            thisRefineInfo = User.Me.CurHero.PosRefineData[thisEquipInfo.EquipPosition];
            // The title is built as "+level name", colored by equipment color, then " Lv" and the
            // display level. For example, level 5 "Sword" at display level 30 reads "+5 Sword" in
            // color, then " Lv30".
            string strTitle = MMUIHelper.BuildString("+", thisRefineInfo.CurLevel, " ", thisEquipInfo.LocalName);
            strTitle = EquipUIUtil.GetColoredString(EquipUIUtil.GetColorValue(thisEquipInfo.EquipColor), strTitle);
            label_eTitle.text = MMUIHelper.BuildString(strTitle, " Lv", thisEquipInfo.DisplayLevel);
            // At full max level only the current level and final attribute totals are shown, with
            // no next level or arrow.
            if (thisRefineInfo.ReachFullMaxLevel)
            {
                CreateFullAttriUI(thisRefineInfo);
                label_curLevel.text = thisRefineInfo.CurLevel.ToString();
                label_nextLevel.gameObject.SetActive(false);
                levelArrow.SetActive(false);
                outBg.height = 363;
            }
            else
            {
                levelArrow.SetActive(true);
                label_nextLevel.gameObject.SetActive(true);
                // In the rank-up layout the cost comes from RefineRankUpDic for CurRank+1, and the
                // level labels read MaxLevel then MaxLevel+10, for example 20 then 30. The preview
                // keeps the same level at the next rank.
                if (thisRefineInfo.ReachMaxLevel)
                {
                    outBg.height = 473;
                    normalRefine.SetActive(false);
                    rankUpRefine.SetActive(true);
                    label_rankUpCost.text = EquipRefineManager.Instance.RefineRankUpDic[thisRefineInfo.CurRank + 1].GoldCost.ToString();
                    label_refineLevelDes.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_38");
                    label_curLevel.text = thisRefineInfo.MaxLevel.ToString();
                    label_nextLevel.text = (thisRefineInfo.MaxLevel + 10).ToString();
                    SLAttribute curAttri = thisRefineInfo.GetCurFinalRefineAttri(User.Me.CurHero.HeroType);
                    SLAttribute nextAttri = thisRefineInfo.GetFinalRefineAttri(thisRefineInfo.CurLevel , thisRefineInfo.CurRank+1 , thisRefineInfo.EquipPosition, User.Me.CurHero.HeroType);
                    CreateSLAttriUI(curAttri, nextAttri);

                    CreateItemNeedUI(thisRefineInfo);
                }
                else
                {
                    outBg.height = 363;
                    normalRefine.SetActive(true);
                    rankUpRefine.SetActive(false);
                    label_refineLevelDes.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_39");
                    // The gold cost is looked up by the current level, the same key the refine
                    // buttons check. The preview is CurLevel+1 at the same rank.
                    label_refineCost.text = EquipRefineManager.Instance.RefineGoldCostDic[thisRefineInfo.CurLevel].ToString();
                    label_curLevel.text = thisRefineInfo.CurLevel.ToString();
                    label_nextLevel.text = (thisRefineInfo.CurLevel + 1).ToString();
                    SLAttribute curAttri = thisRefineInfo.GetCurFinalRefineAttri(User.Me.CurHero.HeroType);
                    SLAttribute nextAttri = thisRefineInfo.GetFinalRefineAttri(thisRefineInfo.CurLevel+1, thisRefineInfo.CurRank, thisRefineInfo.EquipPosition, User.Me.CurHero.HeroType);
                    CreateSLAttriUI(curAttri, nextAttri);
                }
            }           
        }

        /// <summary>
        /// Three row slots 32 units apart. Row i uses slot i, so more than three non-empty
        /// attributes would index past the array.
        /// </summary>
        private Vector3[] slAttriPos =
        {
            new Vector3(-144,-93,0),
            new Vector3(-144,-125,0),
            new Vector3(-144,-157,0),
        };
        private void CreateFullAttriUI(RefineInfo refineData)
        {
            // Rows list the current non-empty attributes with values cast to int, which truncates
            // (12.7 shows as 12).
            Dictionary<SLAttri, float> slDic = refineData.GetCurFinalRefineAttri(User.Me.CurHero.HeroType).GetNonEmptyAttriList();
            int i = 0;
            foreach (KeyValuePair<SLAttri, float> kv in slDic)
            {
                var slUI = Instantiate(slAttriPrefab) as GameObject;
                slUI.transform.SetParent(slAttriList);
                slUI.transform.localScale = Vector3.one;
                slUI.transform.localRotation = Quaternion.identity;
                slUI.transform.localPosition = slAttriPos[i];
                slUI.GetComponent<SLAttriRefineUI>().SetFullAttri(kv.Key, (int)kv.Value);
                ++i;
            }
        }

        private void CreateSLAttriUI(SLAttribute curAttri, SLAttribute nextAttri)
        {
            // The set of rows comes from the next level's non-empty attributes. The current value
            // is looked up by the same key, so both columns line up per attribute.
            Dictionary<SLAttri, float> slDic = nextAttri.GetNonEmptyAttriList();
            int i = 0;
            foreach (KeyValuePair<SLAttri,float> kv in slDic)
            {
                var slUI = Instantiate(slAttriPrefab) as GameObject;
                slUI.transform.SetParent(slAttriList);
                slUI.transform.localScale = Vector3.one;
                slUI.transform.localRotation = Quaternion.identity;
                slUI.transform.localPosition = slAttriPos[i];
                slUI.GetComponent<SLAttriRefineUI>().SetSLAttri(kv.Key, (int)curAttri.GetAttri(kv.Key), (int)kv.Value);
                ++i;
            }
        }
        /// <summary>
        /// Five material slots 104 units apart, starting at x 18. Row i uses slot i.
        /// </summary>
        private Vector3[] itemNeedPos =
        {
            new Vector3(18,0,0),
            new Vector3(122,0,0),
            new Vector3(226,0,0),
            new Vector3(330,0,0),
            new Vector3(434,0,0),
        };
        private void CreateItemNeedUI(RefineInfo refineData)
        {
            // Cleared here because RefreshUI clears only the attribute list.
            MMUIHelper.DestroyAllChildren(itemNeedList);
            RefineRankUpInfo refineRankUpInfo = EquipRefineManager.Instance.RefineRankUpDic[refineData.CurRank + 1];
            int i = 0;
            // Rows follow the enumeration order of ExtraCostList. Each row gets the item and the
            // amount needed.
            foreach (KeyValuePair<ItemInfo, int> kv in refineRankUpInfo.ExtraCostList)
            {
                ItemInfo itemInfo = kv.Key;
                int itemNeed = kv.Value;
                var itemUI = Instantiate(itemNeedPrefab) as GameObject;
                itemUI.transform.SetParent(itemNeedList);
                itemUI.transform.localScale = Vector3.one;
                itemUI.transform.localRotation = Quaternion.identity;
                itemUI.transform.localPosition = itemNeedPos[i];
                itemUI.GetComponent<rankUpItemUI>().SetItemInfo(itemInfo, itemNeed);
                ++i;
            }
        }

        /// <summary>
        /// Checks run in order: full max, then gold against the current level's cost, then hero
        /// level. The first one that fails shows a short message and stops.
        /// </summary>
        void RefineEquip(GameObject button)
        {
            if (thisRefineInfo.ReachFullMaxLevel)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_43"));
                return;
            }
            if (User.Me.CurHero.Gold < EquipRefineManager.Instance.RefineGoldCostDic[thisRefineInfo.CurLevel])
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_40"));
                return;
            }
            if (thisRefineInfo.IsOverHeroLevel)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_551"));
                return;
            }
            User.Me.CurHero.RefineLevelUp(thisRefineInfo.EquipPosition);
            RefreshUI();
        }

        void RefineRankUp(GameObject button)
        {
            // CanLevelUp is the only check before the rank-up.
            if (!thisRefineInfo.CanLevelUp)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_66"));
                return;
            }

            User.Me.CurHero.RefineRankUp(thisRefineInfo.EquipPosition);
            RefreshUI();
        }

        /// <summary>
        /// Same checks as a single refine, with its own message for the hero-level case. The
        /// repeating is left to the coroutine.
        /// </summary>
        void OneKeyRefine(GameObject button)
        {
            if (thisRefineInfo.ReachFullMaxLevel)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_43"));
                return;
            }
            if (User.Me.CurHero.Gold < EquipRefineManager.Instance.RefineGoldCostDic[thisRefineInfo.CurLevel])
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_40"));
                return;
            }
            if (thisRefineInfo.IsOverHeroLevel)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_130"));
                return;
            }
            StartCoroutine(OneKeyRefine());
        }

        /// <summary>
        /// Refines one level per pass, refreshes, then waits 0.25 s. The condition is checked again
        /// each pass against the refreshed thisRefineInfo. It stops when gold falls below the cost
        /// for the current level, at ReachMaxLevel (not the full max), or when the refine level
        /// goes over the hero's level. For example, reaching the rank cap ends the loop with the
        /// rank-up layout showing.
        /// </summary>
        System.Collections.IEnumerator OneKeyRefine()
        {
            while (User.Me.CurHero.Gold >= EquipRefineManager.Instance.RefineGoldCostDic[thisRefineInfo.CurLevel] && !thisRefineInfo.ReachMaxLevel && !thisRefineInfo.IsOverHeroLevel)
            {
                User.Me.CurHero.RefineLevelUp(thisRefineInfo.EquipPosition);
                RefreshUI();
                yield return new WaitForSeconds(0.25f);
            }
        }
        #endregion
    }
}
