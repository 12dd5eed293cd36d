/*
 * Shows the bonus ranking: a scroll list of players from EDTotalRankManager.Instance.BonusRank and
 * a row for the current player. Awake caches the child widgets by name. RefreshUI shows the list,
 * rebuilds it and refreshes the own row. ClosePanel hides the list behind the loading label and
 * refreshes only the own row. List rows and the own row both receive the tag "Bonus" with the
 * player info.
 */
using System.Collections.Generic;
using UnityEngine;
using FensaVel;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class BonusRankPageUI : baseRankPage
    {
        public BonusRankPageUI()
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
        /// The own row is not taken from the ranking list. It is built on every call from the
        /// current hero and from the month card, privilege and upgrade managers.
        /// </summary>
        public void RefreshMe()
        {
            HeroInfo me = User.Me.CurHero;
            PvpSimpleInfo pvpInfo = new PvpSimpleInfo(me.HeroUUID,
                        (int)User.Me.CurHero.TotalPower, me.UserHeroName,
                        me.HeroType, (int)me.CurLevel, me.BonusRank,
                        (int)MonthCardManager.Instance.CurrentUserType - 1,
                        (int)PrivilegeManager.Instance.UserPrivilege, (int)Data.UpgradeManager.Instance.currentLevel, (int)me.CurMaxStage, me.BonusScore);
            // After construction, FightPower is set to the hero's TotalPower and BonusRank to the
            // hero's rank, so the fields the row reads are set explicitly.
            pvpInfo.FightPower = (int)User.Me.CurHero.TotalPower;
            pvpInfo.BonusRank = User.Me.CurHero.BonusRank;
            myRankItem.GetComponent<RankInfoItem>().SetHeroInfo(pvpInfo, "Bonus");
        }

        public void RefreshRank()
        {
            // Each PvpSimpleInfo is wrapped in a PlayerInfoData, keeping list order, before the
            // scroll view is reset.
            List<LoopItemData> itemDataList = new List<LoopItemData>();
            List<PvpSimpleInfo> dataList = new List<PvpSimpleInfo>();
            dataList = EDTotalRankManager.Instance.BonusRank;
            for (int index = 0; index < dataList.Count; index++)
            {
                itemDataList.Add(new PlayerInfoItem.PlayerInfoData(dataList[index]));
            }
            enemy_panel.CommonInitOrReset(itemDataList, OnInitHeroData);
        }

        void OnInitHeroData(LoopItemObject heroData, LoopItemData itemData)
        {
            PlayerInfoItem.PlayerInfoData hero = itemData as PlayerInfoItem.PlayerInfoData;
            PlayerInfoItem heroItem = heroData.widget.GetComponent<PlayerInfoItem>();
            heroItem.SetHeroInfo(hero.ThisHeroInfo, "Bonus");
        }
    }
}
