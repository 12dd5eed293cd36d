/*
 * Builds a rank prize page with four columns: power, score, arena and level. Awake finds the
 * column containers and registers for the "Data" message. The first RefreshUI converts the local
 * data rows into RankPrizeInfo, splits them into one list per rank type, then creates a row prefab
 * for each of the first 21 entries of every list. Later RefreshUI calls return at once, because
 * isInitialized is set after the rows are built.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI {
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public class RankPrizePageUI : BaseSecondPage {
        /// <summary>
        /// Prefab for each row. It must carry a RankPrizeLine component, which AddLine fetches to
        /// fill the row.
        /// </summary>
        public GameObject rankLinePrefeb;
        /// <summary>
        /// Keeps RefreshUI to a single build. PrepareData appends to the lists, so a second run
        /// would duplicate entries.
        /// </summary>
        private bool isInitialized;
        private GameObject topIMG;
        private UIScrollView prizeScroll;
        private GameObject scorePrizeBar;
        private GameObject powerPrizeBar;
        private GameObject levelPrizeBar;
        private GameObject arenaPrizeBar;
        private List<RankPrizeInfo> allPrizeList = new List<RankPrizeInfo>();
        private List<RankPrizeInfo> scorePrizeList = new List<RankPrizeInfo>();
        private List<RankPrizeInfo> powerPrizeList = new List<RankPrizeInfo>();
        private List<RankPrizeInfo> levelPrizeList = new List<RankPrizeInfo>();
        private List<RankPrizeInfo> arenaPrizeList = new List<RankPrizeInfo>();

        public void Register(string type) {
            Singleton<MessageManager>.Instance.AddListener(new MessageDelegate(EventHandler), type);
        }

        public void Obsolete() {
            Singleton<MessageManager>.Instance.RemoveListener(new MessageDelegate(EventHandler), "Data");
        }

        private void OnDestroy() {
            Obsolete();
        }

        public void EventHandler(string key, Hashtable hash) {
            if (gameObject.activeSelf) {
            }
        }

        private void OnEnable() {
        }

        private void Awake() {
            LoadContent();
            Register("Data");
            ActivityTips = LocalizationHelper.FormatString("LOCAL_TEXT_CS_477");
        }

        private void LoadContent() {
            label_timecount = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_timecount");
            topIMG = MMUIHelper.FindDeepChild(gameObject, "Texture").gameObject;
            scorePrizeBar = MMUIHelper.FindDeepChild(gameObject, "scoreBar").gameObject;
            powerPrizeBar = MMUIHelper.FindDeepChild(gameObject, "powerBar").gameObject;
            levelPrizeBar = MMUIHelper.FindDeepChild(gameObject, "levelBar").gameObject;
            arenaPrizeBar = MMUIHelper.FindDeepChild(gameObject, "arenaBar").gameObject;
        }

        public override void RefreshUI() {
            if (isInitialized) {
                return;
            }
            PrepareData();
            // Each of the four lists must hold at least 21 entries, or indexing throws. Within a
            // column, rows follow the order of the local data.
            for (int i = 0; i < 21; i++) {
                AddLine(powerPrizeBar, powerPrizeList[i], i);
                AddLine(scorePrizeBar, scorePrizeList[i], i);
                AddLine(arenaPrizeBar, arenaPrizeList[i], i);
                AddLine(levelPrizeBar, levelPrizeList[i], i);
            }
            isInitialized = true;
        }

        private void AddLine(GameObject bar, RankPrizeInfo info, int index) {
            GameObject line = Instantiate<GameObject>(rankLinePrefeb);
            // Assigning the parent keeps world values, so scale and position are set afterwards.
            line.transform.parent = bar.transform;
            // Rows stack downward 62 units apart from y = -23: index 0 sits at -23, and index 3 at
            // -23 - 186 = -209.
            line.transform.localPosition = new Vector3(-155f, -23 - index * 62, 0f);
            line.transform.localScale = new Vector3(1f, 1f, 1f);
            line.GetComponent<RankPrizeLine>().Init(info, index);
        }

        private void PrepareData() {
            foreach (RankPrizeData data in MonoSingleton<LocalData>.Instance.RankPrizeDataList) {
                RankPrizeInfo info = new RankPrizeInfo(data);
                allPrizeList.Add(info);
            }
            // A row whose rank type matches none of the four cases stays in allPrizeList but
            // appears in no column.
            foreach (RankPrizeInfo info in allPrizeList) {
                switch (info.RankType) {
                case RankType.score:
                    scorePrizeList.Add(info);
                    break;
                case RankType.arena:
                    arenaPrizeList.Add(info);
                    break;
                case RankType.power:
                    powerPrizeList.Add(info);
                    break;
                case RankType.level:
                    levelPrizeList.Add(info);
                    break;
                }
            }
        }
    }
}
