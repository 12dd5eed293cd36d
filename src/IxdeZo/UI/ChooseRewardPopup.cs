/*
 * The popup in which the player chooses the reward of a choose box ("ChooseRewardPopup"), which
 * RewardHelper.ShowChooseReward opens for a box of the bag ("ItemInfo"). Its rows (ChooseRewardItem)
 * are the box's rewards in the choose-reward table; a tap on one
 * chooses it, and btn_choose gives the chosen reward for one box and closes. btn_close closes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class ChooseRewardPopup : MMUIBaseWindow
    {
        [SerializeField]
        private GameObject chooseItem;

        private Transform itemList;
        private UILabel label_name;
        private GameObject btn_choose, btn_close;
        private ItemInfo box;
        private List<ChooseRewardItem> items = new List<ChooseRewardItem>();
        private int chosenId;

        public override void LoadContent()
        {
            itemList = MMUIHelper.FindDeepChild(gameObject, "itemList");
            label_name = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_name");
            btn_choose = MMUIHelper.FindDeepChild(gameObject, "btn_choose").gameObject;
            btn_close = MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject;
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(btn_close).onClick = delegate { MMUIManager.Instance.CloseWindow("ChooseRewardPopup"); };
            UIEventListener.Get(btn_choose).onClick = GetChosenReward;
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            box = hash["ItemInfo"] as ItemInfo;
            label_name.text = box.LocalName;
            chosenId = -1;
            MMUIHelper.DestroyAllChildren(itemList);
            items.Clear();
            List<ChooseRewardItemData> rows = LocalData.Instance.ChooseItemRewrdList.FindAll(t => t.ItemId == box.ID);
            for (int i = 0; i < rows.Count; i++)
            {
                GameObject go = RewardHelper.AddPrefab(itemList, Instantiate(chooseItem), Vector3.one, new Vector3(i * 120, 0, 0));
                go.name = "ChooseRewardItem" + i;
                ChooseRewardItem item = go.GetComponent<ChooseRewardItem>();
                item.RefreshUI(i, RewardHelper.GetCommonReward(rows[i].RewardType, rows[i].RewardId, rows[i].Value));
                item.ResetUI();
                item.ChooseCallBack = Choose;
                items.Add(item);
            }
        }

        /// <summary>
        /// Runs before the tapped row shows its hook, so only that row keeps one.
        /// </summary>
        private void Choose(int id)
        {
            chosenId = id;
            items.ForEach(t => t.ResetUI());
        }

        private void GetChosenReward(GameObject btn)
        {
            if (chosenId < 0) return;
            CommonRewardData reward = items[chosenId].currentReward;
            ItemManager.Instance.UseItem(box.ID, 1);
            RewardHelper.GetReward(reward, RewardSourceType.FromItem);
            MMUIManager.Instance.CloseWindow("ChooseRewardPopup");
            RewardHelper.ShowCommonRewardPopup(reward);
        }
    }
}
