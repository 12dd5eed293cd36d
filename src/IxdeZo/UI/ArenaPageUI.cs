/*
 * Rebuilds the arena page from PvpManager and the current hero each time RefreshUI is called.
 * Awake runs first: it stores the labels and the content parent and wires the record and rule
 * buttons once. After that, each refresh rewrites the rank and reward labels, destroys the
 * opponent rows of the previous refresh and builds one row from enemyItem for each entry of
 * OpponentList, so the shown rows always match that list at the moment of the call.
 */
using System.Collections.Generic;
using FensaVel.UI;
using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// The arena page of the PvP window: the hero's rank and daily rank reward, and one row a
    /// opponent (enemy_0, enemy_1 ...) from PvpManager.OpponentList, whose btn_challenge starts the
    /// duel; btn_record asks for the records and btn_rule opens the rules.
    /// </summary>
    public class ArenaPageUI : MonoBehaviour
    {
        /// <summary>
        /// Prefab copied once per opponent; RefreshUI needs it to carry a RankInfoItem component
        /// and a btn_challenge child.
        /// </summary>
        public GameObject enemyItem;

        private UILabel label_myRank;
        private UILabel label_rewardDiamond;
        private UILabel label_rewardHonour;
        private Transform content;
        /// <summary>
        /// The copies made by the last RefreshUI. They are kept so the next refresh can destroy
        /// them; without this list every refresh would add a new set beside the old.
        /// </summary>
        private readonly List<GameObject> enemies = new List<GameObject>();

        void Awake()
        {
            label_myRank = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_myRank");
            label_rewardDiamond = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_rewardDiamond");
            label_rewardHonour = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_rewardHonour");
            content = MMUIHelper.FindDeepChild(gameObject, "content");
            UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, "btn_record").gameObject).onClick = delegate { PvpManager.Instance.GetPvpRecord(); };
            UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, "btn_rule").gameObject).onClick = delegate { MMUIManager.Instance.OpenWindow("pvprulePopup"); };
        }

        public void RefreshUI()
        {
            label_myRank.text = User.Me.CurHero.CurrentPvpRank.ToString();
            label_rewardDiamond.text = PvpManager.Instance.RankRewardDiamond.ToString();
            label_rewardHonour.text = PvpManager.Instance.RankReawerdHonour.ToString();
            enemies.ForEach(Destroy);
            enemies.Clear();
            List<PvpSimpleInfo> opponents = PvpManager.Instance.OpponentList;
            for (int i = 0; i < opponents.Count; i++)
            {
                // Declared inside the loop, so each challenge delegate holds its own opponent, not
                // the last one of the list.
                PvpSimpleInfo opponent = opponents[i];
                GameObject row = Instantiate(enemyItem);
                row.name = "enemy_" + i;
                row.transform.SetParent(content);
                row.GetComponent<RankInfoItem>().SetHeroInfo(opponent, "PVP");
                // With three opponents, the row named enemy_1 starts the duel against
                // OpponentList[1], taken when the row was built.
                UIEventListener.Get(MMUIHelper.FindDeepChild(row, "btn_challenge").gameObject).onClick = delegate { PvpManager.Instance.StartPvp(opponent); };
                enemies.Add(row);
            }
        }
    }
}
