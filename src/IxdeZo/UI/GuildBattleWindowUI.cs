/*
 * Each time the window opens, the manager's battle state picks one of two parts to show, and
 * MessageManager keys keep that part current. In the enlist part, the chosen list starts as a copy
 * of the attenders, and member rows are built only when RefreshGuildMemberData arrives after the
 * member list request. The count label follows RefreshEnlistIns. In the map part, each building's
 * info is pushed to its matching map child, both at open and on BuildInfoRefresh. The button
 * handlers bound in OnInitialize use the widgets that LoadContent finds.
 */
using System.Collections;
using System.Collections.Generic;
using FensaVel.UI;
using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// The guild battle's window, opened by the battle's basic data: the hero's soul coins, the
    /// cheering popup (GuildBattleEncouragePopup) and the battle store (StoreWindow's BattlePage).
    /// While Enlisting it lists the guild's members to enlist (at most 15) and sends the choice
    /// (btn_enlist); while Preparing or Fighting it shows the map's buildings (build1 to build10),
    /// whose clicks open their details.
    /// </summary>
    public class GuildBattleWindowUI : MMUIBaseWindow
    {
        private GameObject btn_back;
        private GameObject btn_encourage;
        private GameObject btn_store;
        private UILabel label_soulCoin;
        /// <summary>
        /// enlistPart and map are shown by state. In any state other than Enlisting, Preparing or
        /// Fighting, both stay hidden.
        /// </summary>
        private GameObject enlistPart;
        private LoopScrollView enlistScroll;
        private UILabel label_enlistCount;
        private GameObject btn_enlist;
        private GameObject map;

        public override void LoadContent()
        {
            btn_back = MMUIHelper.FindDeepChild(gameObject, "btn_back").gameObject;
            btn_encourage = MMUIHelper.FindDeepChild(gameObject, "btn_encourage").gameObject;
            btn_store = MMUIHelper.FindDeepChild(gameObject, "btn_store").gameObject;
            label_soulCoin = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_soulCoin");
            enlistPart = MMUIHelper.FindDeepChild(gameObject, "enlistPart").gameObject;
            enlistScroll = MMUIHelper.FindDeepChild<LoopScrollView>(gameObject, "enlistScroll");
            label_enlistCount = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_enlistCount");
            btn_enlist = MMUIHelper.FindDeepChild(gameObject, "btn_enlist").gameObject;
            map = MMUIHelper.FindDeepChild(gameObject, "map").gameObject;
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            // The window listens on both the Data and GuildWarUI channels, so the keys handled
            // below may come on either.
            MessageManager.Instance.AddListener(EventHandler, "Data");
            MessageManager.Instance.AddListener(EventHandler, "GuildWarUI");
            UIEventListener.Get(btn_enlist).onClick = go => GuildBattleManager.Instance.Enlist();
            UIEventListener.Get(btn_back).onClick = go =>
            {
                MMUIManager.Instance.CloseWindow("GuildBattleWindow");
                MMUIManager.Instance.OpenWindow("GuildMainWindow");
            };
            UIEventListener.Get(btn_encourage).onClick = go => MMUIManager.Instance.OpenWindow("GuildBattleEncouragePopup");
            UIEventListener.Get(btn_store).onClick = go =>
            {
                // Closing first and passing Page=Battle opens the store on its battle page; Source
                // gives the store this window's name.
                MMUIManager.Instance.CloseWindow("GuildBattleWindow");
                MMUIManager.Instance.OpenWindow("StoreWindow", MMUIHelper.Hash("Page", "Battle", "Source", "GuildBattleWindow"));
            };
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            label_soulCoin.text = GuildBattleManager.Instance.MySoulCoinNumber.ToString();
            BattleStateEnum state = GuildBattleManager.Instance.CurrentBattleState;
            enlistPart.SetActive(state == BattleStateEnum.Enlisting);
            map.SetActive(state == BattleStateEnum.Preparing || state == BattleStateEnum.Fighting);
            if (enlistPart.activeSelf)
            {
                // A new list is a copy, so ticking members changes EnlistChosenList without
                // touching AllAttenderUUIDList; current attenders start ticked.
                GuildBattleManager.Instance.EnlistChosenList = new List<string>(GuildBattleManager.Instance.AllAttenderUUIDList);
                // Shows the chosen count against the cap, e.g. 4 chosen gives "4/15".
                label_enlistCount.text = GuildBattleManager.Instance.EnlistChosenList.Count + "/15";
                GuildDataManager.Instance.GetGuildMemberList();
            }
            if (map.activeSelf)
            {
                RefreshMap();
            }
        }

        public void EventHandler(string key, Hashtable hash)
        {
            // Keys that arrive while the window object is inactive are dropped; OnWindowOpen
            // redraws on the next open.
            if (!gameObject.activeSelf)
            {
                return;
            }
            if (key == "RefreshGuildMemberData" && enlistPart.activeSelf)
            {
                List<LoopItemData> rows = new List<LoopItemData>();
                foreach (GuildMemberInfo member in GuildDataManager.Instance.MyCurrentGuildStatus.GuildMemberList)
                {
                    // A member whose HeroUUID is already in the chosen list starts selected.
                    rows.Add(new EnlistMemberScrollData(member) { isSelect = GuildBattleManager.Instance.EnlistChosenList.Contains(member.HeroUUID) });
                }
                enlistScroll.CommonInitOrReset(rows, (item, data) => item.widget.GetComponent<EnlistMemberColumnUI>().InitMemberLine(data as EnlistMemberScrollData));
            }
            if (key == "RefreshEnlistIns")
            {
                label_enlistCount.text = GuildBattleManager.Instance.EnlistChosenList.Count + "/15";
            }
            if (key == "BuildInfoRefresh" && map.activeSelf)
            {
                RefreshMap();
            }
        }

        private void RefreshMap()
        {
            foreach (BuildingDetailInfo info in GuildBattleManager.Instance.AllBuildsInfo)
            {
                // A building's ID picks its map child by name, e.g. ID 7 updates "build7".
                MMUIHelper.FindDeepChild<GuildBattleBuildingUI>(map, "build" + info.BuildingID).SetBuildingUI(info);
            }
        }
    }
}
