/*
 * Lays out a row of reward icons under this object. SetCurrentReward clears old children and
 * stores the list, RefreshUI creates one icon per reward and places it along x, and GenerateReward
 * picks a prefab by reward type. Each icon gets click, drag and tip components and is bound to its
 * reward, so tapping it shows that reward's details.
 */
using System.Collections.Generic;
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

public class RewardPanelHelper : MonoBehaviour {
    /// <summary>
    /// Holds the caller's list by reference, so later changes to that list appear on the next
    /// RefreshUI. RefreshUI reads it, so SetCurrentReward must run first.
    /// </summary>
    private List<CommonRewardData> CurrentRewardList;
    /// <summary>
    /// Unity serializes these public fields, so each panel sets its own values. StartX is the first
    /// icon's local x, and Distance is the gap between icons.
    /// </summary>
    public float StartX;
    public float Distance;
    [SerializeField]
    private GameObject common;
    [SerializeField]
    private GameObject item;
    [SerializeField]
    private GameObject genius;
    [SerializeField]
    private GameObject pet;
    [SerializeField]
    private GameObject fashion;
    [SerializeField]
    private GameObject jewel;

    private void Start() {
    }

    private void Update() {
    }

    public void SetCurrentReward(List<CommonRewardData> theList) {
        // Clearing first keeps repeated calls from stacking icons from an earlier list.
        MMUIHelper.DestroyAllChildren(transform);
        CurrentRewardList = theList;
        RefreshUI();
    }

    public void RefreshUI() {
        // The scale and position are set after parenting, because reparenting keeps world values.
        // Components are added only when the prefab lacks them, which keeps any prefab settings.
        // Icon i sits at x = StartX + Distance·i: with StartX -100 and Distance 80, the third icon
        // is at 60. A reward type with no prefab (equipment) leaves its place empty.
        for (int i = 0; i < CurrentRewardList.Count; i++) {
            GameObject rewardObject = GenerateReward(CurrentRewardList[i]);
            if (rewardObject == null) {
                continue;
            }
            rewardObject.transform.parent = transform;
            rewardObject.transform.localScale = Vector3.one;
            if (rewardObject.GetComponent<UIButton>() == null) {
                rewardObject.AddComponent<UIButton>();
            }
            if (rewardObject.GetComponent<UIDragScrollView>() == null) {
                rewardObject.AddComponent<UIDragScrollView>();
            }
            if (rewardObject.GetComponent<CommonTipsButton>() == null) {
                rewardObject.AddComponent<CommonTipsButton>();
            }
            rewardObject.GetComponent<CommonTipsButton>().SetThisCommonReward(CurrentRewardList[i]);
            rewardObject.transform.localPosition = new Vector3(StartX + Distance * i, 0f, 0f);
        }
    }

    /// <summary>
    /// Several reward types share a prefab: gold, diamond, honour and Melten all use the common
    /// one. Every prefab must carry an ActivityRewardItemUI, which receives the reward. Types
    /// without a case return null before anything is instantiated.
    /// </summary>
    public GameObject GenerateReward(CommonRewardData reward) {
        GameObject prefab;
        switch (reward.RewardType) {
        case CommonRewardType.Gold:
        case CommonRewardType.Diamond:
        case CommonRewardType.Honour:
        case CommonRewardType.Melten:
            prefab = common;
            break;
        case CommonRewardType.Item:
            prefab = item;
            break;
        case CommonRewardType.GeniusFrag:
        case CommonRewardType.Genius:
            prefab = genius;
            break;
        case CommonRewardType.Fashion:
        case CommonRewardType.FashionReward:
            prefab = fashion;
            break;
        case CommonRewardType.PetFrag:
        case CommonRewardType.Pet:
            prefab = pet;
            break;
        case CommonRewardType.Jewel:
            prefab = jewel;
            break;
        default:
            return null;
        }
        GameObject rewardObject = Instantiate<GameObject>(prefab);
        rewardObject.GetComponent<ActivityRewardItemUI>().SetReward(reward);
        return rewardObject;
    }
}
