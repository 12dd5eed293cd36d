/*
 * Shows the guild battle ranking: a scrolling list of ranked guilds and a separate row for the
 * player's own guild, or an empty placeholder in its place. Awake caches the child widgets by
 * name. RefreshUI and ClosePanel switch between the loading label and the list. RefreshRank wraps
 * each entry of EDTotalRankManager.Instance.GuildBattleRank and hands the list to the scroll view,
 * which calls OnInitHeroData to fill each row. RefreshMe picks the own-guild row or the
 * placeholder from guild membership and MyGuildBattleInfo.
 */
using System.Collections.Generic;
using UnityEngine;
using FensaVel;
using FensaVel.UI;
using IxdeZo.UI;

namespace IxdeZo.Data
{
    public class GuildBattleRankPageUI : baseRankPage
    {
        public GuildBattleRankPageUI()
        {
        }

        GameObject myRankItem;
        LoopScrollView enemy_panel;
        GameObject label_load;
        GameObject emptyRankItem;

        /// <summary>
        /// Every later method uses these four references, so Awake must run first. The lookups
        /// search the whole child hierarchy by object name.
        /// </summary>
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

        /// <summary>
        /// The list is hidden behind the loading label, but the own-guild row is still refreshed.
        /// </summary>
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
            // With no entries the list is not rebuilt. The scroll view is hidden and the label
            // is shown with a localized message.
            if (EDTotalRankManager.Instance.GuildBattleRank.Count > 0)
            {
                RefreshRank();
            }
            else
            {
                label_load.SetActive(true);
                enemy_panel.gameObject.SetActive(false);
                label_load.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_55");
            }
            RefreshMe();
        }

        public void RefreshMe()
        {
            // A player outside any guild gets the placeholder without its text being set, so it
            // keeps whatever text it had before.
            if (!GuildDataManager.Instance.MyCurrentGuildStatus.IsInGuild)
            {
                myRankItem.SetActive(false);
                emptyRankItem.SetActive(true);
                return;
            }

            // A guild with no battle info, or info whose GuildID is 0, both show the placeholder
            // with the same localized message.
            if (EDTotalRankManager.Instance.MyGuildBattleInfo == null)
            {
                myRankItem.SetActive(false);
                emptyRankItem.SetActive(true);
                emptyRankItem.GetComponentInChildren<UILabel>().text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_65");
                return;
            }

            if (EDTotalRankManager.Instance.MyGuildBattleInfo.GuildID == 0)
            {
                myRankItem.SetActive(false);
                emptyRankItem.SetActive(true);
                emptyRankItem.GetComponentInChildren<UILabel>().text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_65");
            }
            else
            {
                myRankItem.SetActive(true);
                emptyRankItem.SetActive(false);
                myRankItem.GetComponent<GuildBattleRankItemUI>().SetThisGuild(EDTotalRankManager.Instance.MyGuildBattleInfo);
            }
        }

        public void RefreshRank()
        {
            // Each rank entry is wrapped in a GuildBattleRankInfoData in list order, so the scroll
            // view can hold it as LoopItemData.
            List<LoopItemData> itemDataList = new List<LoopItemData>();
            List<GuildBattleRankInfo> dataList = new List<GuildBattleRankInfo>();
            dataList = EDTotalRankManager.Instance.GuildBattleRank;
            for (int index = 0; index < dataList.Count; index++)
            {
                itemDataList.Add(new GuildBattleRankItemUI.GuildBattleRankInfoData(dataList[index]));
            }
            enemy_panel.CommonInitOrReset(itemDataList, OnInitHeroData);
        }

        /// <summary>
        /// Called by the scroll view for each row. The item data is one built in RefreshRank and is
        /// cast back to reach the guild info.
        /// </summary>
        void OnInitHeroData(LoopItemObject guildData, LoopItemData itemData)
        {
            GuildBattleRankItemUI.GuildBattleRankInfoData hero = itemData as GuildBattleRankItemUI.GuildBattleRankInfoData;
            GuildBattleRankItemUI heroItem = guildData.widget.GetComponent<GuildBattleRankItemUI>();
            heroItem.SetThisGuild(hero.ThisGuildInfo);
        }
    }
}
