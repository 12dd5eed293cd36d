/*
 * Shows the guild total power ranking in the same layout as the guild battle page: a scroll list
 * filled from EDTotalRankManager.Instance.GuildTotalPowerRank and a row for the player's own
 * guild. RefreshUI rebuilds the list with no empty-list check and then refreshes the own row.
 * ClosePanel hides the list behind the loading label. RefreshMe fills the own row from MyGuild, or
 * otherwise shows the empty placeholder.
 */
using System.Collections.Generic;
using UnityEngine;
using FensaVel;
using FensaVel.UI;
using IxdeZo.UI;

namespace IxdeZo.Data
{
    public class GuildRankPageUI : baseRankPage 
    {
        public GuildRankPageUI()
        {
        }

        GameObject myRankItem;
        LoopScrollView enemy_panel;
        GameObject label_load;
        GameObject emptyRankItem;

        void LoadContent()
        {
            myRankItem = MMUIHelper.FindDeepChild(gameObject, "myRankItem").gameObject;
            enemy_panel = MMUIHelper.FindDeepChild<LoopScrollView>(gameObject, "enemy_panel");
            label_load = MMUIHelper.FindDeepChild(gameObject, "label_load").gameObject;
            emptyRankItem = MMUIHelper.FindDeepChild(gameObject, "emptyRankItem").gameObject;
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

        public void RefreshMe()
        {
            // A null MyGuild and one with GuildId 0 both mean there is no own guild. The
            // placeholder's text is left untouched here.
            if (EDTotalRankManager.Instance.MyGuild == null)
            {
                myRankItem.SetActive(false);
                emptyRankItem.SetActive(true);
                return;
            }

            if (EDTotalRankManager.Instance.MyGuild.GuildId == 0)
            {
                myRankItem.SetActive(false);
                emptyRankItem.SetActive(true);
            }
            else
            {
                myRankItem.SetActive(true);
                emptyRankItem.SetActive(false);
                myRankItem.GetComponent<GuildRankItemUI>().SetThisGuild(EDTotalRankManager.Instance.MyGuild);
            }
        }

        public void RefreshRank()
        {
            // Each GuildTotalPowerInfo becomes a GuildInfoData, in list order, before the scroll
            // view is reset with the list.
            List<LoopItemData> itemDataList = new List<LoopItemData>();
            List<GuildTotalPowerInfo> dataList = new List<GuildTotalPowerInfo>();
            dataList = EDTotalRankManager.Instance.GuildTotalPowerRank;
            for (int index = 0; index < dataList.Count; index++)
            {
                itemDataList.Add(new GuildRankItemUI.GuildInfoData(dataList[index]));
            }
            enemy_panel.CommonInitOrReset(itemDataList, OnInitHeroData);
        }

        /// <summary>
        /// Binds a row widget to the guild info carried by the item data built in RefreshRank.
        /// </summary>
        void OnInitHeroData(LoopItemObject guildData, LoopItemData itemData)
        {
            GuildRankItemUI.GuildInfoData hero = itemData as GuildRankItemUI.GuildInfoData;
            GuildRankItemUI heroItem = guildData.widget.GetComponent<GuildRankItemUI>();
            heroItem.SetThisGuild(hero.ThisGuildInfo);;
        }
    }
}
