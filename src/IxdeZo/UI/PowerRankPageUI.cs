/*
 * Shows the power ranking: a scroll list filled from EDTotalRankManager.Instance.PowerRank and a
 * row for the current player, both tagged "Power". Awake caches the child widgets. RefreshUI shows
 * and rebuilds the list, then refreshes the own row. ClosePanel hides the list behind the loading
 * label but still refreshes the own row.
 */
using System.Collections.Generic;
using UnityEngine;
using FensaVel;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class PowerRankPageUI : baseRankPage
    {
        public PowerRankPageUI()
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
            label_load.SetActive(true);
            enemy_panel.gameObject.SetActive(false);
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
        /// Unlike the bonus and stage pages, the own row's fight power comes from
        /// GameStatisticsData.Instance.MaxFight rather than the hero's TotalPower. The rank is the
        /// hero's PowerRank.
        /// </summary>
        public void RefreshMe()
        {
            HeroInfo me = User.Me.CurHero;
            PvpSimpleInfo pvpInfo = new PvpSimpleInfo (me.HeroUUID,
                        (int)Data.GameStatisticsData.Instance.MaxFight, me.UserHeroName, 
                        me.HeroType, (int)me.CurLevel, me.PowerRank, 
                        (int)MonthCardManager.Instance.CurrentUserType - 1,
                        (int)PrivilegeManager.Instance.UserPrivilege, (int)Data.UpgradeManager.Instance.currentLevel, (int)me.CurMaxStage, me.BonusScore);
            // FightPower and PowerRank are assigned again after the constructor, so the fields the
            // row reads are set explicitly.
            pvpInfo.FightPower = (int)GameStatisticsData.Instance.MaxFight;
            pvpInfo.PowerRank = User.Me.CurHero.PowerRank;
            myRankItem.GetComponent<RankInfoItem>().SetHeroInfo(pvpInfo, "Power");
        }

        public void RefreshRank()
        {
            // Entries are wrapped as PlayerInfoData in list order and passed to the scroll view
            // with OnInitHeroData as the row callback.
            List<LoopItemData> itemDataList = new List<LoopItemData>();
            List<PvpSimpleInfo> dataList = new List<PvpSimpleInfo> ();
            dataList = EDTotalRankManager.Instance.PowerRank;
            for (int index = 0; index < dataList.Count; index ++)
            {
                itemDataList.Add (new PlayerInfoItem.PlayerInfoData(dataList[index]));    
            }
            enemy_panel.CommonInitOrReset (itemDataList, OnInitHeroData);  
        }

        /// <summary>
        /// The item data comes from RefreshRank, so the cast yields the PlayerInfoData holding the
        /// row's player.
        /// </summary>
        void OnInitHeroData (LoopItemObject heroData, LoopItemData itemData)
        {
            PlayerInfoItem.PlayerInfoData hero = itemData as PlayerInfoItem.PlayerInfoData;
            PlayerInfoItem heroItem = heroData.widget.GetComponent<PlayerInfoItem>(); 
            heroItem.SetHeroInfo(hero.ThisHeroInfo, "Power");
        }
    }
}
