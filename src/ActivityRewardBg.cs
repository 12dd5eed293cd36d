/*
 * Shows at most one of five reward frames for a reward and passes the reward to that frame's
 * ActivityRewardItemUI. All frames are hidden first, then the reward type picks one. Gold,
 * Diamond, Honour and Melten share the common frame, fragments share a frame with their whole
 * form, and Fashion shares one with FashionReward.
 */
using UnityEngine;
using IxdeZo.Data;
using FensaVel.UI;

public class ActivityRewardBg : MonoBehaviour
{
    /// <summary>
    /// The five frames are assigned in the Inspector, and each chosen frame must carry an
    /// ActivityRewardItemUI.
    /// </summary>
    [SerializeField]
    private GameObject common;
    [SerializeField]
    private GameObject genius;
    [SerializeField]
    private GameObject pet;
    [SerializeField]
    private GameObject item;
    [SerializeField]
    private GameObject fashion;
   
    public void SetReward(CommonRewardData reward)
    {
        common.SetActive(false);
        genius.SetActive(false);
        pet.SetActive(false);
        item.SetActive(false);
        fashion.SetActive(false);
        // A reward type not listed below leaves all five frames hidden.
        switch (reward.RewardType)
        {
            case CommonRewardType.Gold:
            case CommonRewardType.Diamond:
            case CommonRewardType.Honour:
            case CommonRewardType.Melten:
                common.SetActive(true);
                common.GetComponent<ActivityRewardItemUI>().SetReward(reward);
                break;
            case CommonRewardType.GeniusFrag:
            case CommonRewardType.Genius:
                genius.SetActive(true);
                genius.GetComponent<ActivityRewardItemUI>().SetReward(reward);
                break;
            case CommonRewardType.Item:
                item.SetActive(true);
                item.GetComponent<ActivityRewardItemUI>().SetReward(reward);
                break;
            case CommonRewardType.Fashion:
            case CommonRewardType.FashionReward:
                fashion.SetActive(true);
                fashion.GetComponent<ActivityRewardItemUI>().SetReward(reward);
                break;
            case CommonRewardType.PetFrag:
            case CommonRewardType.Pet:
                pet.SetActive(true);
                pet.GetComponent<ActivityRewardItemUI>().SetReward(reward);
                break;
        }
    }
}
