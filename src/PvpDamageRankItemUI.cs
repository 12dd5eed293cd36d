/*
 * Fills one PvP damage ranking row from a PvpDamageAccountInfo, with the same layout as the
 * purchase ranking row. SetPvpInfo stores the entry, then redraws the labels, stripe and medal.
 * RankLoopData wraps an entry for a scroll list.
 */
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

public class PvpDamageRankItemUI : MonoBehaviour {
    private UILabel label_rank;
    private UILabel label_name;
    private GameObject spri_reward;
    private UILabel label_damage;
    private PvpDamageAccountInfo ThisPvpInfo;

    private void Awake() {
        LoadContent();
    }

    private void LoadContent() {
        label_rank = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_rank");
        label_name = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_name");
        spri_reward = MMUIHelper.FindDeepChild(gameObject, "spri_reward").gameObject;
        label_damage = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_damage");
    }

    public void SetPvpInfo(PvpDamageAccountInfo info) {
        ThisPvpInfo = info;
        RefreshUI();
    }

    public void RefreshUI() {
        // Rank parity picks the background: odd ranks use the stripe sprite and even ranks clear
        // it. For example, rank 3 is striped and rank 4 is plain.
        if (ThisPvpInfo.Rank % 2 == 0) {
            GetComponent<UISprite>().spriteName = string.Empty;
        } else {
            GetComponent<UISprite>().spriteName = "4.6_ban_1_2";
        }
        label_rank.text = ThisPvpInfo.Rank.ToString();
        label_name.text = ThisPvpInfo.Name;
        // The damage total goes through the task value formatter, like the purchase row's value.
        label_damage.text = TaskDataHelper.TaskValueStringHelper(ThisPvpInfo.PvpDamageAccount);
        // Ranks of 3 or below show a medal named by the rank number; lower-placed ranks hide it.
        if (ThisPvpInfo.Rank <= 3) {
            spri_reward.SetActive(true);
            spri_reward.GetComponent<UISprite>().spriteName = "5.5_2_" + ThisPvpInfo.Rank.ToString();
        } else {
            spri_reward.SetActive(false);
        }
    }

    public class RankLoopData : LoopItemData {
        public PvpDamageAccountInfo TheRankReward;

        public RankLoopData(PvpDamageAccountInfo info) {
            TheRankReward = info;
        }
    }
}
