/*
 * Runs the world map window. On open, it splits the stage list into pages of seven, hands them to
 * a looping scroll view and sets the scroll limits. It then picks a selected stage and springs the
 * view toward it. The selected stage id is static, and every change raises SelectChangeEvent,
 * which each stage item listens to so its highlight follows. While the window is active, Stage and
 * Data messages refresh the retry count and the chest animation.
 */
using System.Collections;
using System.Collections.Generic;
using FensaVel.UI;
using Spine;
using UnityEngine;

using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class BigMapWindowUI : MMUIBaseWindow
    {
        private LoopScrollView loopMap;
        private GameObject btn_backToFight;
        private GameObject btn_addRushTime;
        private UILabel label_leftTimes;

        private GameObject btn_chest_click;
        private GameObject chest_ani;

        /// <summary>
        /// Shared by all stage items through CurSelectId. Only assigning the property, not this
        /// field, notifies them.
        /// </summary>
        private static int curSelectId;
        public static int CurSelectId
        {
            get { return curSelectId; }
            set
            {
                curSelectId = value;
                OnSelectChange();
            }
        }
        public delegate void SelectChangeEventHandler();
        public static event SelectChangeEventHandler SelectChangeEvent;

        public static void OnSelectChange()
        {
            if (SelectChangeEvent != null)
                SelectChangeEvent();
        }

        /// <summary>
        /// Handler for the Stage and Data channels registered in InitEventListener. Messages
        /// arriving while the window is inactive are dropped.
        /// </summary>
        public void EventHandler(string key, Hashtable hash)
        {
            if (gameObject.activeSelf)
            {
                switch (key)
                {
                    case "RushStage":
                    case "purchaseTimeSuccess":
                    case "GetChestReward":
                        RefreshUI();
                        break;
                }
            }
        }

        public override void LoadContent()
        {
            base.LoadContent();

            loopMap = MMUIHelper.FindDeepChild<LoopScrollView>(gameObject, "mapScrollView");
            btn_backToFight = MMUIHelper.FindDeepChild(gameObject, "btn_back").gameObject;
            btn_addRushTime = MMUIHelper.FindDeepChild(gameObject, "btn_add").gameObject;
            label_leftTimes = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_leftTime");
            chest_ani = MMUIHelper.FindDeepChild(gameObject, "btn_chest").gameObject;
            // The click area is a direct child of the chest object, whose SkeletonAnimation is
            // driven by RefreshUI.
            btn_chest_click = chest_ani.transform.FindChild("clickArea").gameObject;
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(btn_backToFight).onClick = BackToFight;
            UIEventListener.Get(btn_addRushTime).onClick = AddRushTime;
            UIEventListener.Get(btn_chest_click).onClick = delegate (GameObject button) {
                Singleton<MMUIManager>.Instance.OpenWindow("StageChestDetailPopup");
            };
        }

        public override void InitEventListener()
        {
            base.InitEventListener();
            Singleton<MessageManager>.Instance.AddListener(EventHandler, "Stage");
            Singleton<MessageManager>.Instance.AddListener(EventHandler, "Data");
        }

        /// <summary>
        /// Removes the same two listeners that InitEventListener added, so a closed window stops
        /// receiving refresh messages.
        /// </summary>
        public override void RemoveEventListener()
        {
            base.RemoveEventListener();
            Singleton<MessageManager>.Instance.RemoveListener(EventHandler, "Stage");
            Singleton<MessageManager>.Instance.RemoveListener(EventHandler, "Data");
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            Debug.Log(loopMap.transform.localPosition);
            CreateMap();
            RefreshUI();
            // FocusID, when present, must hold a boxed int. Without it, the selection falls back
            // to the hero's highest stage.
            if (hash.ContainsKey("FocusID"))
                CurSelectId = (int)hash["FocusID"];
            else
                CurSelectId = (int)User.Me.CurHero.CurMaxStage;

            // Stage ids start at 1, so id - 1 gives the page ((id-1)/7) and the slot within it
            // ((id-1)%7). Slots 0 to 3 get offset 0, and each slot past 3 shifts by a further
            // -300. For example, id 10 gives page 1, slot 2, offset 0, while id 13 gives page 1,
            // slot 5, offset -600.
            var listId = (CurSelectId - 1) % 7;
            var offset = (listId - 3) * -300 > 0 ? 0 : (listId - 3) * -300;
            loopMap.FocusOn((CurSelectId - 1) / 7, (int)offset);
            // The spring applies the same offset again, two frames later.
            StartCoroutine(SpringTo(offset));
            if (hash.ContainsKey("Rush"))
            {
                // When Rush is in the hash, the stage popup opens right away for the stage just
                // selected.
                var data = Singleton<StageManager>.Instance.StageInfoList.Find(s => s.ID == curSelectId);
                Singleton<MMUIManager>.Instance.OpenWindow("StagePopup", MMUIHelper.Hash("StageInfo", data));
            }
        }

        private void RefreshUI()
        {
            label_leftTimes.text = Singleton<DailyDataManager>.Instance.LeftStageRushTime.ToString();

            // The next chest to claim has id = claimed count + 1. It plays "active" once
            // CurMaxStage exceeds ten times that id; for example, with 2 chests claimed, chest 3
            // turns active past stage 30.
            int id = User.Me.CurHero.StageChestGetList.Count + 1;
            var chestInfo = Singleton<StageManager>.Instance.StageChestRewardList.Find(scInfo => scInfo.Id == id);

            if (User.Me.CurHero.CurMaxStage > chestInfo.Id * 10)
                chest_ani.GetComponent<SkeletonAnimation>().state.SetAnimation(1, "active", true);
            else
                chest_ani.GetComponent<SkeletonAnimation>().state.SetAnimation(1, "idle", true);
        }

        private IEnumerator SpringTo(float offset)
        {
            // The scroll position is read only after two frames have ended, which is after FocusOn
            // has run.
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            if (loopMap.GetComponent<SpringPanel>() == null)
            {
                loopMap.gameObject.AddComponent<SpringPanel>();
            }
            SpringPanel spring = loopMap.GetComponent<SpringPanel>();
            spring.strength = 8;
            // Snaps to the nearest multiple of 1824 (the page step also used for the limits in
            // CreateMap) and adds the slot offset. For example, y = 3700 rounds to 2 * 1824 =
            // 3648, and an offset of -600 gives a target of 3048.
            float springY = Mathf.Round(loopMap.transform.localPosition.y / 1824.0f) * 1824 + offset;
            spring.target = new Vector3(0, springY, 0);
            spring.enabled = true;
        }

        private void CreateMap()
        {
            List<LoopItemData> itemData = new List<LoopItemData>();
            var dataList = Singleton<StageManager>.Instance.StageInfoList;
            int count = 0;

            // Full pages of seven come first, then one shorter page for the remainder. For
            // example, 17 stages give pages 1-7, 8-14 and 15-17, with count = 3.
            int listCount = dataList.Count / 7;
            int restCount = dataList.Count % 7;

            for (int i = 0; i < listCount; i++)
            {
                List<StageInfo> oneMapList = new List<StageInfo>();
                for (int j = 0; j < 7; j++)
                {
                    oneMapList.Add(dataList[i * 7 + j]);
                }
                count++;
                itemData.Add(new MapItemUI.MapItemData(oneMapList));
            }

            if (restCount > 0)
            {
                List<StageInfo> oneMapList = new List<StageInfo>();
                // Counting k down from restCount to 1 adds the last restCount stages in ascending
                // order.
                for (int k = restCount; k > 0; k--)
                {
                    oneMapList.Add(dataList[dataList.Count - k]);
                }
                itemData.Add(new MapItemUI.MapItemData(oneMapList));
                count++;
            }

            loopMap.CommonInitOrReset(itemData, this.OnInitMapData, false);

            loopMap.GetComponent<UIScrollView>().enableEdgeLimit = true;
            // The lowest position moves down one 1824 step per page after the first; three pages
            // give -670 - 2 * 1824 = -4318. The same limits are copied into the LoopScrollView's
            // cached values.
            loopMap.GetComponent<UIScrollView>().minPosition = new Vector3(0, -670 - (count - 1) * 1824, 0);
            loopMap.GetComponent<UIScrollView>().maxPosition = new Vector3(0, 90, 0);
            loopMap.GetComponent<LoopScrollView>().CachedMinPos = new Vector3(0, -670 - (count - 1) * 1824, 0);
            loopMap.GetComponent<LoopScrollView>().CachedMaxPos = new Vector3(0, 90, 0);
        }

        /// <summary>
        /// Called by the loop scroll view to bind a page's stage list to a map item object.
        /// </summary>
        private void OnInitMapData(LoopItemObject mapObj, LoopItemData itemData)
        {
            var mapData = itemData as MapItemUI.MapItemData;
            var mapItem = mapObj.widget.GetComponent<MapItemUI>();
            mapItem.SetMapItemInfo(mapData.StageList);
        }

        private void BackToFight(GameObject button)
        {
            Singleton<MMUIManager>.Instance.OpenWindow("FightWindow");
        }

        private void AddRushTime(GameObject btn)
        {
            Singleton<DailyDataManager>.Instance.PurchaseTimes(PurchaseTimesType.Stage);
        }
    }
}
