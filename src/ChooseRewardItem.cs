/*
 * Shows one selectable reward in a choice list. Awake maps four reward types to child widgets, and
 * RefreshUI stores the id and reward and shows only the widget for that reward's type. A click on
 * the background runs ChooseReward, which passes Id to ChooseCallBack if one is set and then shows
 * the hook mark; ResetUI hides the hook again.
 */
using UnityEngine;
using System.Collections.Generic;
using IxdeZo.Data;

public class ChooseRewardItem : MonoBehaviour
{
    GameObject choosebg;
    ActivityRewardItemUI jewel;
    ActivityRewardItemUI pet;
    ActivityRewardItemUI item;
    ActivityRewardItemUI genius;

    GameObject hook;
    [HideInInspector]
    public System.Action<int> ChooseCallBack;

    [HideInInspector]
    public int Id;
    [HideInInspector]
    public CommonRewardData currentReward;

    /// <summary>
    /// Filled once in LoadContent; a reward type with no entry here makes RefreshUI throw
    /// KeyNotFoundException.
    /// </summary>
    Dictionary<CommonRewardType, ActivityRewardItemUI> RewardDic = new Dictionary<CommonRewardType, ActivityRewardItemUI>();
  
    private void Awake()
    {
        LoadContent();
    }

    private void LoadContent()
    {
        choosebg = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "choosebg").gameObject;
        jewel = FensaVel.UI.MMUIHelper.FindDeepChild<ActivityRewardItemUI>(this.gameObject, "jewel");
        pet = FensaVel.UI.MMUIHelper.FindDeepChild<ActivityRewardItemUI>(this.gameObject, "pet");
        item = FensaVel.UI.MMUIHelper.FindDeepChild<ActivityRewardItemUI>(this.gameObject, "item");
        genius = FensaVel.UI.MMUIHelper.FindDeepChild<ActivityRewardItemUI>(this.gameObject, "genius");

        RewardDic.Add(CommonRewardType.Jewel, jewel);
        RewardDic.Add(CommonRewardType.PetFrag, pet);
        RewardDic.Add(CommonRewardType.Item, item);
        RewardDic.Add(CommonRewardType.GeniusFrag, genius);
        hook = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "hook").gameObject;

    }

    public void RefreshUI(int id, CommonRewardData data)
    {
        Id = id;
        currentReward = data;

        // Hiding every widget first means a reused item never shows a widget from an earlier
        // reward beside the new one.
        foreach (var it in RewardDic)
        {
            it.Value.gameObject.SetActive(false);
        }
        RewardDic[currentReward.RewardType].gameObject.SetActive(true);
        RewardDic[currentReward.RewardType].SetReward(currentReward);

        // Assigning onClick replaces the handler rather than adding one, so repeated RefreshUI
        // calls leave a single click action.
        UIEventListener.Get(choosebg).onClick = (btn) =>
        {
            ChooseReward();
        };

    }
    public void ResetUI()
    {
        hook.SetActive(false);
    }

    public void ChooseReward()
    {
        if (ChooseCallBack != null)
        {
            ChooseCallBack(Id);
        }
        hook.SetActive(true);
    }
}
