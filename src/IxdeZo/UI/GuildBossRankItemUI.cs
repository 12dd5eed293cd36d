/*
 * Fills one guild ranking row from a GuildBossGuildRankShowData. Ranks 1 to 3 get a medal sprite,
 * other ranks show the number, and the icon, name, level, power and damage labels are set
 * alongside. Awake looks up the child widgets, so RefreshItem works any time after the object is
 * awake.
 */
using UnityEngine;
using IxdeZo.Data;
using FensaVel.UI;
using FensaVel;


namespace IxdeZo.UI
{
	public class GuildBossRankItemUI : MonoBehaviour
	{
		#region UIObject
		private UISprite honorSprite;
		private UISprite guildIcon;
		private UILabel rankLabel;
		private UILabel guildNameLabel;
		private UILabel guildLevelLabel;
		private UILabel totalPowerLabel;
		private UILabel totalDamageLabel;
		#endregion

		private void Awake()
		{
			LoadContent();
		}

		private void LoadContent()
		{
			honorSprite = MMUIHelper.FindDeepChild(gameObject, "sprite_honour").gameObject.GetComponent<UISprite>();
			guildIcon = MMUIHelper.FindDeepChild(gameObject, "guildIcon").gameObject.GetComponent<UISprite>();
			rankLabel = MMUIHelper.FindDeepChild(gameObject, "label_rank").gameObject.GetComponent<UILabel>();
			guildNameLabel = MMUIHelper.FindDeepChild(gameObject, "label_name").gameObject.GetComponent<UILabel>();
			guildLevelLabel = MMUIHelper.FindDeepChild(gameObject, "label_level").gameObject.GetComponent<UILabel>();
			totalPowerLabel = MMUIHelper.FindDeepChild(gameObject, "totalPowerLabel").gameObject.GetComponent<UILabel>();
			totalDamageLabel = MMUIHelper.FindDeepChild(gameObject, "totalDamageLabel").gameObject.GetComponent<UILabel>();
		}

        public void RefreshItem(GuildBossGuildRankShowData data)
        {
            // Both widgets are reset before the rank branch, so a reused row that showed a medal
            // returns to the plain number for rank 4 and above. Rank 2, for example, hides the
            // label and shows sprite "5.5_2_2".
            int rankY = (int)data.GuildRank;

            honorSprite.gameObject.SetActive(false);
            rankLabel.gameObject.SetActive(true);

            rankLabel.text = rankY.ToString();

            if (rankY == 1)
            {
                rankLabel.gameObject.SetActive(false);
                honorSprite.gameObject.SetActive(true);
				honorSprite.spriteName = "5.5_2_1";
            }
            else if (rankY == 2)
            {
                rankLabel.gameObject.SetActive(false);
                honorSprite.gameObject.SetActive(true);
				honorSprite.spriteName = "5.5_2_2";
            }
            else if (rankY == 3)
            {
                rankLabel.gameObject.SetActive(false);
                honorSprite.gameObject.SetActive(true);
				honorSprite.spriteName = "5.5_2_3";
            }

            // The icon sprite name is the fixed prefix plus the icon ID, so ID 7 selects
            // "5.8_tb_7".
            guildIcon.spriteName = "5.8_tb_" + data.GuildIconID.ToString();
            guildNameLabel.text = data.GuildName;
            guildLevelLabel.text = "Lv" + data.GuildLevel.ToString();
            totalPowerLabel.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_149", data.TotalPower.ToString());
            totalDamageLabel.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_141", data.TotalDMG.ToString());
        }
	}
}
