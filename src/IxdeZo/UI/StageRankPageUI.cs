/*
 * Shows the stage ranking: a scroll list filled from EDTotalRankManager.Instance.StageRank and a
 * row for the current player, both tagged "Stage". Awake caches the child widgets. RefreshUI shows
 * and rebuilds the list, then refreshes the own row. ClosePanel hides the list behind the loading
 * label while still refreshing the own row.
 */
using System.Collections.Generic;
using UnityEngine;
using FensaVel;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class StageRankPageUI : baseRankPage
    {
        public StageRankPageUI()
        {
        }

        GameObject myRankItem;
        LoopScrollView enemy_panel;
        GameObject label_load;

        void LoadContent()
        {
            myRankItem = MMUIHelper.FindDeepChild(gameObject, "myRankItem").gameObject;
            enemy_panel = MMUIHelper.FindDeepChild<LoopScrollView>(gameObject, "enemy_panel");
            label_load = MMUIHelper.FindDeepChild(gameObject, "label_load").gameObject;
        }

        void Awake()
        {
            LoadContent();
        }

        public override void ClosePanel()
        {
            enemy_panel.gameObject.SetActive(false);
            label_load.SetActive(true);
            RefreshMe();
        }

        public override void RefreshUI()
        {
            label_load.SetActive(false);
            enemy_panel.gameObject.SetActive(true);
            RefreshRank();
            RefreshMe();
        }

        /// <summary>
        /// The own row is built from the current hero on each call. The constructor receives the
        /// hero's CurrentPvpRank, and StageRank is set afterwards from the hero.
        /// </summary>
        public void RefreshMe()
        {
            HeroInfo me = User.Me.CurHero;
            PvpSimpleInfo pvpInfo = new PvpSimpleInfo (me.HeroUUID,
                        (int)User.Me.CurHero.TotalPower, me.UserHeroName, 
                        me.HeroType, (int)me.CurLevel, me.CurrentPvpRank, 
                        (int)MonthCardManager.Instance.CurrentUserType - 1,
                        (int)PrivilegeManager.Instance.UserPrivilege, (int)Data.UpgradeManager.Instance.currentLevel, (int)me.CurMaxStage, me.BonusScore);
            // FightPower is the hero's TotalPower cast to int and is set again after construction.
            pvpInfo.FightPower = (int)User.Me.CurHero.TotalPower;
            pvpInfo.StageRank = User.Me.CurHero.StageRank;
            myRankItem.GetComponent<RankInfoItem>().SetHeroInfo(pvpInfo, "Stage");
        }

        public void RefreshRank()
        {
            // Entries keep their list order when wrapped as PlayerInfoData for the scroll view.
            List<LoopItemData> itemDataList = new List<LoopItemData>();
            List<PvpSimpleInfo> dataList = new List<PvpSimpleInfo> ();
            dataList = EDTotalRankManager.Instance.StageRank;

            for (int index = 0; index < dataList.Count; index ++)
            {
                itemDataList.Add (new PlayerInfoItem.PlayerInfoData(dataList[index]));    
            }
            enemy_panel.CommonInitOrReset (itemDataList, OnInitHeroData);  
        }

        /// <summary>
        /// Binds a row widget to the player carried by the item data built in RefreshRank.
        /// </summary>
        void OnInitHeroData (LoopItemObject heroData, LoopItemData itemData)
        {
            PlayerInfoItem.PlayerInfoData hero = itemData as PlayerInfoItem.PlayerInfoData;
            PlayerInfoItem heroItem = heroData.widget.GetComponent<PlayerInfoItem>(); 
            heroItem.SetHeroInfo(hero.ThisHeroInfo, "Stage");
        }
    }
}
