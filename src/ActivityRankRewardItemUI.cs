/*
 * Fills one reward row of a ranking page from a RankRewardInfo. It shows the rank text and an "x"
 * count, hands the reward icon to ActivityRewardBg, and makes a click on the icon open the common
 * reward tips. Row shading alternates by the reward's ID rather than by its position in the list.
 */
using UnityEngine;
using IxdeZo.Data;
using FensaVel.UI;
public class ActivityRankRewardItemUI : MonoBehaviour 
{
    private UILabel label_describe;//描述
    private UILabel label_num;//数量
    private GameObject rewardBg;//奖励背景
    
    //需要显示的奖励数据
    private RankRewardInfo RankReward;
	
    void Awake()
    {
        LoadContent();
    }
	
    void LoadContent()
    {
        label_describe = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_describe");
        label_num = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_num");
        rewardBg = MMUIHelper.FindDeepChild(gameObject, "rewardBg").gameObject;

    }
	
	public void SetRankReward(RankRewardInfo info)
	{
	    RankReward = info;
		RefreshUI();
	}
	
	public void RefreshUI()
    {
        //要求是1部分有颜色，-2部分要没有颜色的间隔，所以奇偶数颜色不一样
        if (RankReward.ID%2 == 0)
	    {
	        // Even IDs clear the background sprite and odd IDs use the striped one.
	        GetComponent<UISprite>().spriteName = string.Empty;
	    }
	    else
	    {
	        GetComponent<UISprite>().spriteName = "4.6_ban_1_2";
        }
	    
        label_describe.text = RankReward.Rank;
	    // A reward value of 50 shows as x50.
	    label_num.text = "x"+RankReward.theReward.Value.ToString();
        rewardBg.GetComponent<ActivityRewardBg>().SetReward(RankReward.theReward);
        // Assigned with =, so refreshing a reused row replaces the old handler. The lambda reads
        // RankReward at click time, so it follows the latest SetRankReward.
        UIEventListener.Get(rewardBg).onClick = delegate(GameObject go)
	    {
            IxdeZo.Data.RewardHelper.ShowCommonRewardTips(RankReward.theReward);
        };
    }
    void Start()
    {
        
    }
    void Update()
    {
        
    }
    #region 列表数据
    public class RankLoopData : LoopItemData
    {
        public RankRewardInfo TheRankReward;

        public RankLoopData(RankRewardInfo info)
        {
            TheRankReward = info;
        }
    }
    #endregion
}
