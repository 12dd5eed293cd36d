/*
 * Power ranking page of the activity popup. RefreshUI hides the rank list, requests rank data and
 * redraws the chests and the reward list at once. The rank list is shown and filled only when a
 * "getActivityPowerRank" message arrives while this page is active and the popup is open. A
 * "FinalAttriChange" message redraws the chests. Both lists use LoopScrollView, whose item
 * callbacks cast each LoopItemData back to its row type and pass the record to the row component.
 */
using UnityEngine;
using System.Collections;
using IxdeZo.Data;
using System.Collections.Generic;
using FensaVel.UI;
using IxdeZo;
using System;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class ActivityPowerRankPageUI : BaseSecondPage 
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
    //我的排名
    private UILabel label_rank;
    //宝箱精灵
    private UISprite fullFillSprite;
    //排行奖励列表
    List<GameObject> RankRewardList = new List<GameObject>();
     //宝箱所储存的物体数组
    [SerializeField]
    private ActivityChestHelper[] chests;
    
    //所有监听类型（可操作）
    public void Register(string type)
    {
        // Awake registers with type "Data"; EventHandler itself tells messages apart by their key.
        MessageManager.Instance.AddListener(EventHandler, type);
    }
    
    //监听的响应事件（可操作）
    public void EventHandler(string key, Hashtable hash)
    {
        //排行数据更新
        if (gameObject.activeSelf && key == "getActivityPowerRank" && MMUIManager.Instance.IsWindowOpen("EDActivityPopup"))
        {
            rankScrollView.gameObject.SetActive(true);
            RefreshRank();
        }
        //我的玩家战力更新
        if (gameObject.activeSelf && key == "FinalAttriChange" && MMUIManager.Instance.IsWindowOpen("EDActivityPopup"))
        {
            RefreshChest();
        }
    }
    public override void RefreshUI()
    {
        //判断一下排行数据已经有初始数据，有则显示
        rankScrollView.gameObject.SetActive(false);
        // The list stays hidden until EventHandler turns it back on when the rank reply message
        // arrives, so the previous rows are not visible meanwhile.
        EDTotalRankManager.Instance.GetActivityPowerRank();

        RefreshChest();
        RefreshRankReward();
    }
    void Awake()
    {
        LoadContent();
        Register("Data");
        UIEventListener.Get(btn_grow).onClick = delegate(GameObject go)
        {

            MMUIManager.Instance.OpenWindow("StrengthenPopup");
        };

        ActivityTips = LocalizationHelper.FormatString("LOCAL_TEXT_CS_457");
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
        // myRankBg is found first because label_rank and btn_grow are searched for only under it.
        myRankBg = MMUIHelper.FindDeepChild(gameObject, "myRankBg").gameObject;
        label_rank = MMUIHelper.FindDeepChild<UILabel>(myRankBg, "label_rank");
        btn_grow = MMUIHelper.FindDeepChild(myRankBg, "btn_grow").gameObject;

        fullFillSprite = MMUIHelper.FindDeepChild<UISprite>(gameObject,"fullFillSprite");
        label_timecount = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_timecount");
    }
    public void RefreshChest()
    {
        //刷新数据和宝箱的绑定
        ActivityInfo ai = EDActivityManager.Instance.GetActivity(ActivityModel.战力排行);
        // Each chest's Id must be a key in the activity's DetailDic, because the indexer throws
        // for a missing key.
        foreach (var chest in chests)
        {
            chest.SetChestInfo(ai.DetailDic[chest.Id]);
        }
        int legalReceived = 0;
        // legalReceived ends as the DetailId of the last reached entry (ready to claim or claimed)
        // in dictionary enumeration order, or 0 if none is reached.
        foreach (var item in ai.DetailDic.Values)
        {
            if (item.Status == ActivityDetailStatus.COMPLETE_BUT_NOT_RECEIVED || item.Status == ActivityDetailStatus.FINISHED)
            {
                legalReceived = item.DetailId;
            }
        }
        // Each detail step fills a fifth of the bar, capped at 1. DetailId 3 gives 0.6, and
        // DetailId 6 gives 1.2, which is clamped to 1. With nothing reached the bar shows a 0.05
        // stub.
        float fillnumber1 = 0.2f*legalReceived;
        fullFillSprite.fillAmount = fillnumber1 > 1 ? 1 : fillnumber1;
        if (legalReceived < 1)
        {
            fullFillSprite.fillAmount = 0.05f;
        }
    }
    public void RefreshRankReward()
    {
        
        List<LoopItemData> rankRewardItemList = new List<LoopItemData>();
        List<RankRewardInfo> RankRewardList = new List<RankRewardInfo>();
        RankRewardList = EDTotalRankManager.Instance.PowerRankRewardInfo;
        
        // The reward background grows by 47 per row on a base of 37, capped at 419. Five rows give
        // 272; nine rows would give 460 and are clamped to 419.
        rewardBg.height = 37+RankRewardList.Count * 47>=419?419:37+RankRewardList.Count * 47;
        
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
        // The as cast relies on RefreshRankReward having filled the list only with RankLoopData
        // entries.
        ActivityRankRewardItemUI.RankLoopData rankData = itemData as ActivityRankRewardItemUI.RankLoopData;
        
        ActivityRankRewardItemUI rrController = heroData.widget.GetComponent<ActivityRankRewardItemUI>();
        rrController.SetRankReward(rankData.TheRankReward);
    }

    public void RefreshRank()
    {
        List<LoopItemData> rankItemList = new List<LoopItemData>();
        List<ActivityPowerInfo> rankList = new List<ActivityPowerInfo>();
        rankList = EDTotalRankManager.Instance.ActivityPowerRank;

        // The player's own rank comes from the current hero's PowerRank, wrapped in an NGUI color
        // tag before it is formatted into the localized text.
        label_rank.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_5", "[6DF144FF]" + IxdeZo.User.Me.CurHero.PowerRank.ToString() + "[-]");

        // The rank background is fixed at the full 419 height whatever the row count.
        rankBg.height = 419;
        for (int i = 0; i < rankList.Count; i++)
        {
            rankItemList.Add(new ActivityRankItemUI.RankLoopData(rankList[i]));
        }

        rankScrollView.CommonInitOrReset(rankItemList, OnInitRankData);
    }

    /// <summary>
    /// 单个排行
    /// </summary>
    /// <param name="heroData"></param>
    /// <param name="itemData"></param>
    private void OnInitRankData(LoopItemObject heroData, LoopItemData itemData)
    {
        ActivityRankItemUI.RankLoopData itemPvpData = itemData as ActivityRankItemUI.RankLoopData;
        
        ActivityRankItemUI rController = heroData.widget.GetComponent<ActivityRankItemUI>();
        rController.SetPvpInfo(itemPvpData.TheRankReward);
    }
   
}
