/*
 * Lists one dungeon's tiers as stacked rows and expands at most one of them. OnWindowOpen reads
 * "DungeonId" from the hash, rebuilds the rows, refreshes the rush count and boss name, and sets
 * CurLevelId. CurLevelId and the row list are static, so DungeonLevelItemUI can change the open
 * row without a window reference, and every assignment re-lays all rows. The window listens on the
 * "Stage" and "Data" channels from OnInitialize until OnDestroy, and refreshes on a rush or
 * purchase event only while it is active.
 */
using FensaVel.UI;
using UnityEngine;
using IxdeZo.Data;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using System.Collections;

namespace IxdeZo.UI
{
    public class DungeonDetailWindowUI : MMUIBaseWindow
    {
        /// <summary>
        /// Holds the rows of the most recently built dungeon; it is cleared on every rebuild.
        /// </summary>
        static List<DungeonLevelItemUI> levelItemList = new List<DungeonLevelItemUI>();

        GameObject btn_back;
        UILabel label_leftTime;
        GameObject btn_addLeftTime;
        Transform levelList;
        UILabel label_bossName;

        /// <summary>
        /// Row layout: a row's y is 340 + (-120 × (LevelId − 1)), and rows after the open one move
        /// a further -106. For example, with tier 2 open, tier 3 sits at 340 − 240 − 106 = −6.
        /// </summary>
        static Vector3 levelItemInitPos = new Vector3(0, 340, 0);
        static float levelItemYSpace = -120;
        static float levelItemOpenExtraY = -106;

        [SerializeField]
        GameObject levelItemPrefab;

        static int curLevelId;
        /// <summary>
        /// Every assignment repositions all rows. Setting int.MaxValue collapses them all, since no
        /// LevelId equals it or exceeds it.
        /// </summary>
        public static int CurLevelId { get { return curLevelId; } set { curLevelId = value; UpdateLevelItemPos(); } }

        int dungeonId;

        public void Register(string type)
        {
            MessageManager.Instance.AddListener(EventHandler, type);
        }

        public void Obsolete()
        {

        }

        /// <summary>
        /// Both channels feed this handler, so only the two keys listed here trigger a refresh, and
        /// only while the window is active.
        /// </summary>
        public void EventHandler(string key, Hashtable hash)
        {
            if (gameObject.activeSelf)
            {
                if (key == "DungeonStageRush" || key == "purchaseTimeSuccess")
                {
                    RefreshUI();
                } 
            }
        }


        public override void LoadContent()
        {
            base.LoadContent();
            levelList = MMUIHelper.FindDeepChild(gameObject, "levelList");
            btn_back = MMUIHelper.FindDeepChild(gameObject, "btn_back").gameObject;
            GameObject leftTime = MMUIHelper.FindDeepChild(gameObject, "leftTime").gameObject;
            label_leftTime = MMUIHelper.FindDeepChild<UILabel>(leftTime, "valueLabel");
            btn_addLeftTime = MMUIHelper.FindDeepChild(leftTime, "add").gameObject;

            label_bossName = MMUIHelper.FindDeepChild<UILabel>(gameObject, "bossName");
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(btn_back).onClick = BackToDungeonWindow;
            UIEventListener.Get(btn_addLeftTime).onClick = AddRushTime;
            Register("Stage");
            Register("Data");
        }

        public override void OnDestroy()
        {
            MessageManager.Instance.RemoveListener(EventHandler, "Stage");
            MessageManager.Instance.RemoveListener(EventHandler, "Data");
            base.OnDestroy();
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // Without a "DungeonId" entry, the rows and labels from the previous opening stay as
            // they were.
            if (hash.ContainsKey("DungeonId"))
            {
                dungeonId = (int)hash["DungeonId"];
                CreateAllLevelUI();
                RefreshUI();
                // This first assignment already lays out the rows; the clamped assignment below
                // lays them out again.
                CurLevelId = User.Me.CurHero.DungeonPassList[dungeonId];
                // Capped at 5 and at the tier count, so a fully cleared dungeon opens its last tier.
                int maxLevelId = Mathf.Min(5, DungeonManager.Instance.AllDungeonList[dungeonId].Count);
                CurLevelId = CurLevelId > maxLevelId ? maxLevelId : CurLevelId;
            }

        }


        void RefreshUI()
        {
            label_leftTime.text = DailyDataManager.Instance.LeftDungeonStageRushTime.ToString();
            List<DungeonInfo> dungeonList = DungeonManager.Instance.AllDungeonList[dungeonId];
            // The boss name always comes from the first tier's BossId, whichever tier is open.
            MonsterInfo boss = MonsterManager.Instance.GetMonsterCopyByID(dungeonList[0].BossId);
            label_bossName.text = boss.ShowName;
        }

        void CreateAllLevelUI()
        {
            MMUIHelper.DestroyAllChildren(levelList);
            List<DungeonInfo> dungeonList = DungeonManager.Instance.AllDungeonList[dungeonId];
            levelItemList.Clear();
            foreach (var d in dungeonList)
            {
                GameObject levelItem = GameObject.Instantiate(levelItemPrefab);
                levelItem.transform.SetParent(levelList);
                // Rows are placed by LevelId rather than by list order, so the order of the
                // dungeon list does not affect the layout.
                levelItem.transform.localPosition = levelItemInitPos + new Vector3(0, levelItemYSpace * (d.LevelId - 1), 0);
                levelItem.transform.localRotation = Quaternion.identity;
                levelItem.transform.localScale = Vector3.one;
                levelItem.GetComponent<DungeonLevelItemUI>().SetDungeonInfo(d);

                levelItemList.Add(levelItem.GetComponent<DungeonLevelItemUI>());
            }

        }

        /// <summary>
        /// Lays out every row from scratch. The row whose LevelId equals curLevelId is expanded and
        /// all others are collapsed, and each row after the open one is pushed down to make room
        /// for its detail panel.
        /// </summary>
        static void UpdateLevelItemPos()
        {
            foreach (var item in levelItemList)
            {
                item.transform.localPosition = levelItemInitPos + new Vector3(0, levelItemYSpace * (item.thisDungeonInfo.LevelId - 1), 0);
                if (item.thisDungeonInfo.LevelId == curLevelId)
                {
                    item.SetDetailState(true);
                }
                else
                {
                    item.SetDetailState(false);
                }

                if (item.thisDungeonInfo.LevelId > curLevelId)
                {
                    item.transform.localPosition += new Vector3(0, levelItemOpenExtraY, 0);
                }
            }
        }

        void BackToDungeonWindow(GameObject button)
        {
            MMUIManager.Instance.OpenWindow("DungeonWindow");
        }

        /// <summary>
        /// Uses the same purchase call as the challenge button when no rush attempts remain; the
        /// label updates on the "purchaseTimeSuccess" event.
        /// </summary>
        void AddRushTime(GameObject button)
        {
            DailyDataManager.Instance.PurchaseTimes(PurchaseTimesType.Dungeon);
        }



    }
}
