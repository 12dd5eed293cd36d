/*
 * Shows the world boss total damage ranking. Every entry in WorldBossManager.WorldRankDataList is
 * listed in a LoopScrollView, and the current hero's own entry is shown in a separate item.
 * RefreshUI runs when the window opens and whenever a message with key
 * "refreshWorldBossDamagePopup" reaches the listener registered for "Data". Both paths do nothing
 * while the window's GameObject is inactive. WorldAttenderScrollData wraps one rank entry so the
 * scroll view can hand it back to OnInitPMemberData, which fills each row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;
using XLua;

namespace IxdeZo.UI
{
    public class WorldAttenderScrollData : LoopItemData
    {
        public WorldAttenderInfo playerData;

        public WorldAttenderScrollData(WorldAttenderInfo sourceData)
        {
            playerData = sourceData;
        }
    }

    /// <summary>
    /// 总伤害界面
    /// </summary>
    [Hotfix]
    [LuaCallCSharp]
    public class WorldBossDamagePopupUI: MMUIBaseWindow
    {
        private UIScrollView rankScroll;
        private GameObject myRankItem;

        private GameObject closeBtn;//关闭

        private GameObject memberRankPart;
        private UIScrollView pRankScroll;

        private UILabel titleLabel;

        public override void OnInitialize()
        {
            base.OnInitialize();
            // The listener receives every "Data" message; EventHandler then filters by key.
            Register("Data");
            UIEventListener.Get(closeBtn).onClick = OnCloseBtnClick;
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            RefreshUI();
        }

        public override void LoadContent()
        {
            closeBtn = MMUIHelper.FindDeepChild(gameObject, "closeBtn").gameObject;

            memberRankPart = MMUIHelper.FindDeepChild(gameObject, "PlayerRank").gameObject;
            pRankScroll = MMUIHelper.FindDeepChild(gameObject, "PRankScroll").gameObject.GetComponent<UIScrollView>();
            
            titleLabel = MMUIHelper.FindDeepChild(gameObject, "title").gameObject.GetComponent<UILabel>();
            myRankItem = MMUIHelper.FindDeepChild(gameObject, "MyRankItem").gameObject;
        }

        /// <summary>
        /// 注册监听事件
        /// </summary>
        public void Register(string type)
        {
            Singleton<MessageManager>.Instance.AddListener(EventHandler, type);
        }

        public void Obsolete()
        {

        }

        public void EventHandler(string key, Hashtable hash)
        {
            if (!gameObject.activeSelf)
                return;
            if (key=="refreshWorldBossDamagePopup")
            {
                RefreshUI();
            }
        }

        private void OnCloseBtnClick(GameObject btn)
        {
            Singleton<MMUIManager>.Instance.CloseWindow("WorldBossDamagePopup");
        }
        #region 总伤害排行榜
        public void RefreshUI()
        {
            if (!gameObject.activeSelf)
                return;
            RefreshPlayerRank();
        }
        /// <summary>
        /// 刷新玩家排行榜
        /// </summary>
        private void RefreshPlayerRank()
        {
            memberRankPart.SetActive(true);
            // Switching the item off and on makes Unity run its OnDisable and OnEnable again. It
            // then shows the unranked state until a match below replaces it.
            myRankItem.SetActive(false);
            myRankItem.SetActive(true);
            myRankItem.GetComponent<WorldBossRankItemUI>().RefreshMeNoRank();
            for (int i = 0; i < Singleton<WorldBossManager>.Instance.WorldRankDataList.Count; i++)
            {
                // Entries are matched by hero name; if several entries share the name, the last
                // one wins.
                if (Singleton<WorldBossManager>.Instance.WorldRankDataList[i].UserHeroName == User.Me.CurHero.UserHeroName)
                {
                    myRankItem.SetActive(true);
                    myRankItem.GetComponent<WorldBossRankItemUI>().RefreshUI(Singleton<WorldBossManager>.Instance.WorldRankDataList[i]);
                }
            }
        
            // The scroll view gets the full list plus OnInitPMemberData, which it calls to fill a
            // row object with one entry's data.
            List<LoopItemData> pRankList = new List<LoopItemData>();
            // One scroll entry is built per rank row, in the manager's list order.
            for (int i = 0; i < Singleton<WorldBossManager>.Instance.WorldRankDataList.Count; i++)
            {
                WorldAttenderScrollData tempData = new WorldAttenderScrollData(Singleton<WorldBossManager>.Instance.WorldRankDataList[i]);
                pRankList.Add(tempData);
            }
            (pRankScroll.gameObject.GetComponent<LoopScrollView>()).CommonInitOrReset(pRankList, OnInitPMemberData);
        }
        private void OnInitPMemberData(LoopItemObject member, LoopItemData itemData)
        {
            // itemData must be a WorldAttenderScrollData, as built in RefreshPlayerRank; any other
            // type makes the as cast null.
            WorldAttenderScrollData _itemData = itemData as WorldAttenderScrollData;
            WorldBossRankItemUI _wbrui = member.widget.GetComponent<WorldBossRankItemUI>();
            _wbrui.RefreshUI(_itemData.playerData);
        }
        #endregion
    }
}
