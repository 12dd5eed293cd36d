/*
 * Shows the dungeons as pages of up to nine boss slots. The left and right buttons move _curIndex
 * and redraw the slots and the arrows. A label shows the remaining rush times, and buttons go back
 * to the castle or buy more times. OnInitialize subscribes to "Data" messages; a
 * "purchaseTimeSuccess" message refreshes the label while the window is active. Clicking a slot
 * opens the detail window for its dungeon if that dungeon is unlocked, and shows a short message
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class DungeonWindowUI : MMUIBaseWindow
    {
        private GameObject btn_back;

        private UILabel label_leftTime;
        private GameObject btn_addLeftTime;

        private Transform dbItemList;

        private GameObject btn_left;
        private GameObject btn_right;
        [SerializeField]
        private DungeonBossItemUI[] dbList;

        /// <summary>
        /// Zero-based page number, reset to 0 on every opening.
        /// </summary>
        private int _curIndex;

        public void Register(string type)
        {
            Singleton<MessageManager>.Instance.AddListener(this.EventHandler,type);
        }
        public void Obsolete()
        {
        }

        /// <summary>
        /// Ignores messages while the window object is inactive; only "purchaseTimeSuccess"
        /// triggers a refresh.
        /// </summary>
        public void EventHandler(string key, Hashtable hash)
        {
            if(this.gameObject.activeSelf)
             if (key == "purchaseTimeSuccess")        
                 RefreshUI();
        }

        public override void LoadContent()
        {
            base.LoadContent();

            btn_back = MMUIHelper.FindDeepChild(this.gameObject, "btn_back").gameObject;

            GameObject left = MMUIHelper.FindDeepChild(this.gameObject, "leftTime").gameObject;
            label_leftTime = MMUIHelper.FindDeepChild<UILabel>(left, "valueLabel");

            btn_addLeftTime = MMUIHelper.FindDeepChild(left, "add").gameObject;

            dbItemList = MMUIHelper.FindDeepChild(this.gameObject, "dbItemList");


            btn_left = MMUIHelper.FindDeepChild(this.gameObject, "btn_left").gameObject;

            btn_right = MMUIHelper.FindDeepChild(this.gameObject, "btn_right").gameObject;

        }

        public override void OnInitialize()
        {
            base.OnInitialize();

            Register("Data");
            UIEventListener.Get(btn_back).onClick = BackToCastleWindow;
            UIEventListener.Get(btn_addLeftTime).onClick = AddRushTime;


            // The index changes without a bounds check; its limits come only from RefreshUI hiding
            // the arrow at either end.
            UIEventListener.Get(btn_left).onClick = delegate (GameObject a)
            {
                _curIndex--;
                RefreshUI();
                RefreshDungeonBossUI();
            };


            UIEventListener.Get(btn_right).onClick = delegate (GameObject a)
            {
                _curIndex++;
                RefreshUI();
                RefreshDungeonBossUI();
            };
        }




        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            _curIndex = 0;
            RefreshDungeonBossUI();
            RefreshUI();
        }

        public void RefreshUI()
        {
            label_leftTime.text = Singleton<DailyDataManager>.Instance.LeftDungeonStageRushTime.ToString();

            // On the first page the left arrow is hidden and the right arrow is shown, whatever
            // the dungeon count.
            if (_curIndex == 0)
            {
                btn_left.SetActive(false);
                btn_right.SetActive(true);
            }
            else
            {
                btn_left.SetActive(true);

                // The right arrow shows when dungeons exist past this page. With 20 dungeons, page
                // 1 checks 20 > 18 and shows it; page 2 checks 20 > 27 and hides it.
                if (Singleton<DungeonManager>.Instance.AllDungeonList.Keys.Count > (_curIndex + 1) * 9)
                {
                    btn_right.SetActive(true);
                }
                else
                {
                    btn_right.SetActive(false);
                }
            }
        }

        private void RefreshDungeonBossUI()
        {
            List<int> idList = new List<int>();
            // Collects indices from page*9 up to the smaller of the dungeon count and page*9+9.
            // For example, page 1 with 13 dungeons gives 9 to 12.
            for (int i = _curIndex * 9; i < Singleton<DungeonManager>.Instance.AllDungeonList.Keys.Count && i < _curIndex * 9 + 9; i++)
            {
                idList.Add(i);
            }



            for (int i = 0; i < dbList.Length; i++)
            {
                if (i < idList.Count)
                {
                    dbList[i].gameObject.SetActive(true);
                    // Dungeon ids are taken as index + 1, so this treats the ids as running 1 to
                    // count.
                    dbList[i].SetDungeonId(idList[i] + 1);
                    // Plain assignment replaces any earlier click handler, so refreshing
                    // repeatedly does not stack handlers.
                    UIEventListener.Get(dbList[i].gameObject).onClick = OpenDungeonDetailWindow;
                }
                else
                {
                    dbList[i].gameObject.SetActive(false);
                }
            }

        }

        private void OpenDungeonDetailWindow(GameObject button)
        {
            // The id is read back from the clicked slot's component, which SetDungeonId filled
            // during RefreshDungeonBossUI.
            int id = button.GetComponent<DungeonBossItemUI>().dungeonId;

            if (Singleton<DungeonManager>.Instance.IsDungeonUnlocked(id))
            {
                Singleton<FensaVel.UI.MMUIManager>.Instance.OpenWindow("DungeonDetailWindow",
                MMUIHelper.Hash(new object[] { "DungeonId", id }));
            }
            else
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_73"));
            }

        }

        private void BackToCastleWindow(GameObject button)
        {
            Singleton<FensaVel.UI.MMUIManager>.Instance.OpenWindow("CastleWindow");
        }

        private void AddRushTime(GameObject button)
        {
            Singleton<DailyDataManager>.Instance.PurchaseTimes(PurchaseTimesType.Dungeon);
        }



    }
}
