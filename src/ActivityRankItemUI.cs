/*
 * Fills one row of the power ranking list from an ActivityPowerInfo. It shows the rank number, the
 * player name, a row background that alternates by rank, and a reward icon for the top three.
 * SetPvpInfo stores the record and redraws, and RankLoopData wraps the record for the loop scroll
 * view.
 */
using UnityEngine;
using IxdeZo.Data;
using FensaVel.UI;
public class ActivityRankItemUI : MonoBehaviour 
{
    private UILabel label_rank;//名次
    private UILabel label_name;//名字
    private GameObject spri_reward;//奖励
   
    private ActivityPowerInfo ThisPvpInfo;
	
    void Awake()
    {
        LoadContent();
    }
	
    void LoadContent()
    {
        label_rank = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_rank");
        label_name = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_name");
        spri_reward = MMUIHelper.FindDeepChild(gameObject, "spri_reward").gameObject;

    }
	
	public void SetPvpInfo(ActivityPowerInfo info)
	{
	    ThisPvpInfo = info;
		RefreshUI();
	}
	
	public void RefreshUI()
    {
        //要求是1部分有颜色，-2部分要没有颜色的间隔，所以奇偶数颜色不一样
        if (ThisPvpInfo.Rank % 2 == 0)
        {
            // Even ranks get no background sprite and odd ranks get the striped one, so rank 1 is
            // shaded and rank 2 is plain.
            GetComponent<UISprite>().spriteName = string.Empty;
        }
        else
        {
            GetComponent<UISprite>().spriteName = "4.6_ban_1_2";
        }

        label_rank.text = ThisPvpInfo.Rank.ToString();
	    label_name.text = ThisPvpInfo.Name;
	    if (ThisPvpInfo.Rank <= 3)
	    {
	        spri_reward.SetActive(true);
	        // Ranks up to 3 pick the icon by number, so rank 2 gives 5.5_2_2; rank 4 and below
	        // hide the icon.
	        spri_reward.GetComponent<UISprite>().spriteName = "5.5_2_" + ThisPvpInfo.Rank;
	    }
	    else
	    {
	        spri_reward.SetActive(false);
	    }
	   
    }
    #region 列表数据
    public class RankLoopData : LoopItemData
    {
        public ActivityPowerInfo TheRankReward;

        public RankLoopData(ActivityPowerInfo info)
        {
            TheRankReward = info;
        }
    }
    #endregion
}
