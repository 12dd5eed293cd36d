/*
 * Fills one purchase ranking row from a BaseRankInfo. Awake finds the labels and the medal sprite,
 * and SetPvpInfo stores the entry and redraws the row. RankLoopData wraps an entry as scroll list
 * item data.
 */
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

public class PurchaseRankItemUI : MonoBehaviour {
    private UILabel label_rank;
    private UILabel label_name;
    private GameObject spri_reward;
    private UILabel label_value;
    private BaseRankInfo ThisPvpInfo;

    private void Awake() {
        LoadContent();
    }

    private void LoadContent() {
        label_rank = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_rank");
        label_name = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_name");
        spri_reward = MMUIHelper.FindDeepChild(gameObject, "spri_reward").gameObject;
        label_value = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_value");
    }

    public void SetPvpInfo(BaseRankInfo info) {
        ThisPvpInfo = info;
        RefreshUI();
    }

    /// <summary>
    /// Needs SetPvpInfo to have run first, since every line reads the stored entry.
    /// </summary>
    public void RefreshUI() {
        // Odd ranks get the stripe sprite and even ranks none, so rows alternate: rank 1 is
        // striped and rank 2 is plain.
        if (ThisPvpInfo.Rank % 2 == 0) {
            GetComponent<UISprite>().spriteName = string.Empty;
        } else {
            GetComponent<UISprite>().spriteName = "4.6_ban_1_2";
        }
        label_rank.text = ThisPvpInfo.Rank.ToString();
        label_name.text = ThisPvpInfo.Name;
        // Ranks up to 3 show a medal whose sprite name ends in the rank, e.g. rank 2 uses 5.5_2_2.
        if (ThisPvpInfo.Rank <= 3) {
            spri_reward.SetActive(true);
            spri_reward.GetComponent<UISprite>().spriteName = "5.5_2_" + ThisPvpInfo.Rank.ToString();
        } else {
            spri_reward.SetActive(false);
        }
        label_value.text = TaskDataHelper.TaskValueStringHelper(ThisPvpInfo.Value);
    }

    public class RankLoopData : LoopItemData {
        public BaseRankInfo TheRankReward;

        public RankLoopData(BaseRankInfo info) {
            TheRankReward = info;
        }
    }
}
