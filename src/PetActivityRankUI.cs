/*
 * Binds one row of the pet ranking list: SetPvpInfo stores the entry and RefreshUI writes rank,
 * name and score into the child widgets found in Awake, while RankLoopData carries the entry
 * through the loop scroll view.
 */
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;

public class PetActivityRankUI : MonoBehaviour
{
	private UILabel label_rank;

	private UILabel label_name;

	private GameObject spri_reward;

	private UILabel label_damage;

	private PetActivityRankInfo ThisPvpInfo;

	public PetActivityRankUI()
	{
	}

	private void Awake()
	{
		LoadContent();
	}

	private void LoadContent()
	{
		label_rank = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_rank");
		label_name = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_name");
		spri_reward = MMUIHelper.FindDeepChild(gameObject, "spri_reward").gameObject;
		label_damage = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_damage");
	}

	public void SetPvpInfo(PetActivityRankInfo info)
	{
		ThisPvpInfo = info;
		RefreshUI();
	}

	public void RefreshUI()
	{
		// Alternates row backgrounds: odd ranks get the row sprite and even ranks an empty sprite
		// name.
		if (ThisPvpInfo.Rank % 2 == 0)
		{
			GetComponent<UISprite>().spriteName = string.Empty;
		}
		else
		{
			GetComponent<UISprite>().spriteName = "4.6_ban_1_2";
		}
		label_rank.text = ThisPvpInfo.Rank.ToString();
		label_name.text = ThisPvpInfo.Name;
		label_damage.text = ThisPvpInfo.Score.ToString();
		// A negative score hides the score label entirely instead of showing the number.
		if (ThisPvpInfo.Score < 0)
		{
			label_damage.gameObject.SetActive(false);
		}
		else
		{
			label_damage.gameObject.SetActive(true);
		}
		// The icon sprite is picked by rank; for example, rank 2 uses "5.5_2_2". Any rank at or
		// below 3, including 0, shows the icon.
		if (ThisPvpInfo.Rank <= 3)
		{
			spri_reward.SetActive(true);
			spri_reward.GetComponent<UISprite>().spriteName = "5.5_2_" + ThisPvpInfo.Rank.ToString();
		}
		else
		{
			spri_reward.SetActive(false);
		}
	}

	public class RankLoopData : LoopItemData
	{
		public PetActivityRankInfo TheRankReward;

		public RankLoopData(PetActivityRankInfo info)
		{
			TheRankReward = info;
		}
	}
}
