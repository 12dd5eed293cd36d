/*
 * PVP damage ranking page of the activity popup, with no chests. RefreshUI hides the rank list,
 * requests PVP damage rank data and fills the reward list. A "getPvpDamageRank" message received
 * while the page is active and the popup is open shows and fills the rank list. Rows come from
 * EDTotalRankManager's PvpDamageRank and PvpDamageRewardInfo lists. They are wrapped as
 * LoopItemData and bound to row components through the scroll views' init callbacks.
 */
using UnityEngine;
using System.Collections;
using IxdeZo.Data;
using System.Collections.Generic;
using FensaVel.UI;
using IxdeZo;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class ActivityPvpDamageRankPageUI : BaseSecondPage 
{
    //奖励背景图
    private UISprite rewardBg;
    //排行背景图
    private UISprite rankBg;
    //奖励滚动层
    private LoopScrollView rewardScrollView;
    //排行滚动层
    private LoopScrollView rankScrollView;
    //我的排行背景图
    private GameObject myRankBg;
    //成长按钮
    private GameObject btn_grow;
    //我的PVP伤害排名
    private UILabel label_rank;
    
    public void Register(string type)
    {
        // Awake registers with type "Data"; EventHandler filters the messages by key.
        MessageManager.Instance.AddListener(EventHandler, type);
    }
    public void Obsolete(){}
    //监听的响应事件（可操作）
    public void EventHandler(string key, Hashtable hash)
    {
        //排行数据更新
        if (gameObject.activeSelf && key == "getPvpDamageRank" && MMUIManager.Instance.IsWindowOpen("EDActivityPopup"))
        {
            // The list is shown again only here, after RefreshUI hid it while the request was
            // pending.
            rankScrollView.gameObject.SetActive(true);
            RefreshRank();
        }
       
    }


    public override void RefreshUI()
    {
        //判断一下排行数据已经有初始数据，有则显示
        rankScrollView.gameObject.SetActive(false);
        EDTotalRankManager.Instance.GetPvpDamageRank();
        
        RefreshRankReward();
    }
    void Awake()
    {
        LoadContent();
        Register("Data");
        // Assigned with =, so this is the button's only click handler from this page.
        UIEventListener.Get(btn_grow).onClick = delegate(GameObject go)
        {

            MMUIManager.Instance.OpenWindow("StrengthenPopup");
        };

        ActivityTips = LocalizationHelper.FormatString("LOCAL_TEXT_CS_458");

    }
    void OnDestroy()
    {
        MessageManager.Instance.RemoveListener(EventHandler, "Data");
    }

    public void LoadContent()
    {

        rewardBg = MMUIHelper.FindDeepChild<UISprite>(gameObject, "rewardBg");
        rankBg = MMUIHelper.FindDeepChild<UISprite>(gameObject, "rankBg");
        rewardScrollView = MMUIHelper.FindDeepChild<LoopScrollView>(gameObject, "rewardScrollView");
        rankScrollView = MMUIHelper.FindDeepChild<LoopScrollView>(gameObject, "rankScrollView");
        myRankBg = MMUIHelper.FindDeepChild(gameObject, "myRankBg").gameObject;
        // label_rank and btn_grow are searched for only under myRankBg.
        label_rank = MMUIHelper.FindDeepChild<UILabel>(myRankBg, "label_rank");
        btn_grow = MMUIHelper.FindDeepChild(myRankBg, "btn_grow").gameObject;

        label_timecount = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_timecount");
    }

    public void RefreshRankReward()
    {
        List<LoopItemData> rankRewardItemList = new List<LoopItemData>();
        List<RankRewardInfo> RankRewardList = new List<RankRewardInfo>();
        RankRewardList = EDTotalRankManager.Instance.PvpDamageRewardInfo;

        // The cap here is 578. The height is 37 plus 47 per row, so 11 rows give 554, and 12 rows
        // give 601, which is clamped to 578.
        rewardBg.height = 37 + RankRewardList.Count * 47 >= 578 ? 578 : 37 + RankRewardList.Count * 47;

        for (int i = 0; i < RankRewardList.Count; i++)
        {
            rankRewardItemList.Add(new ActivityRankRewardItemUI.RankLoopData(RankRewardList[i]));
        }

        rewardScrollView.CommonInitOrReset(rankRewardItemList, OnInitRankRewardData);
    }

    /// <summary>
    /// 单个排行奖励
    /// </summary>
    /// <param name="heroData"></param>
    /// <param name="itemData"></param>
    private void OnInitRankRewardData(LoopItemObject heroData, LoopItemData itemData)
    {
        ActivityRankRewardItemUI.RankLoopData rankData = itemData as ActivityRankRewardItemUI.RankLoopData;

        ActivityRankRewardItemUI rrController = heroData.widget.GetComponent<ActivityRankRewardItemUI>();
        rrController.SetRankReward(rankData.TheRankReward);
    }

    public void RefreshRank()
    {
        List<LoopItemData> rankItemList = new List<LoopItemData>();
        List<PvpDamageAccountInfo> rankList = new List<PvpDamageAccountInfo>();
        rankList = EDTotalRankManager.Instance.PvpDamageRank;

        // The player's own rank is the current hero's PvpDamageRank, colored with an NGUI tag
        // inside the localized text.
        label_rank.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_5", "[6DF144FF]" + IxdeZo.User.Me.CurHero.PvpDamageRank.ToString() + "[-]");

        rankBg.height = 578;
        for (int i = 0; i < rankList.Count; i++)
        {
            rankItemList.Add(new PvpDamageRankItemUI.RankLoopData(rankList[i]));
        }

        rankScrollView.CommonInitOrReset(rankItemList, OnInitRankData);
    }

    /// <summary>
    /// 单个PVP排行
    /// </summary>
    /// <param name="heroData"></param>
    /// <param name="itemData"></param>
    private void OnInitRankData(LoopItemObject heroData, LoopItemData itemData)
    {
        // These rows use PvpDamageRankItemUI wrappers, so the cast must match what RefreshRank
        // added.
        PvpDamageRankItemUI.RankLoopData itemPvpData = itemData as PvpDamageRankItemUI.RankLoopData;

        PvpDamageRankItemUI rController = heroData.widget.GetComponent<PvpDamageRankItemUI>();
        rController.SetPvpInfo(itemPvpData.TheRankReward);
    }
}
