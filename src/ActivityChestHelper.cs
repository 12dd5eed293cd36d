/*
 * Drives one milestone chest on the power ranking page. The page passes in the chest's detail
 * record, and the chest shows its target value plus a sprite and glow chosen from the record's
 * status. Clicking a chest whose reward is ready asks the activity manager to claim it and
 * redraws. Clicking any other chest opens a popup listing its rewards.
 */
using IxdeZo.Data;
using UnityEngine;
using FensaVel.UI;
public class ActivityChestHelper : MonoBehaviour
{
    /// <summary>
    /// Chest number; the page uses it as the key into the activity's detail table, and it forms
    /// part of the sprite name.
    /// </summary>
    public int Id;

    private UILabel label_fight;
    private UISprite Chest;
    private ActivityDetailInfo _chestDetailInfo;
    private UISprite activeSpine;

    void Awake()
    {
        LoadContent();
    }
	
    void LoadContent()
    {
        label_fight = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_fight");
        Chest = MMUIHelper.FindDeepChild<UISprite>(gameObject, "Chest");
        activeSpine = MMUIHelper.FindDeepChild<UISprite>(gameObject, "activeSpine");
    }
	
	public void SetChestInfo(ActivityDetailInfo chestDetail)
	{
	    _chestDetailInfo = chestDetail;
	    // UIDragScrollView is added only when missing, so repeated SetChestInfo calls do not stack
	    // components. The click handler is assigned with =, which replaces any earlier handler.
	    if (GetComponent<UIDragScrollView>() ==null)
	    {
	        gameObject.AddComponent<UIDragScrollView>();
	    }
        UIEventListener.Get(gameObject).onClick = ShowTips;

        RefreshUI();
	}

    private void ShowTips(GameObject btn)
    {
        if (_chestDetailInfo.Status != ActivityDetailStatus.COMPLETE_BUT_NOT_RECEIVED)
        {
            MMUIManager.Instance.OpenWindow("ChestHintPopup", MMUIHelper.Hash(new object[]{"RewardList",_chestDetailInfo.RewardList}));
        }
        else
        {
            EDActivityManager.Instance.TryGetReward(_chestDetailInfo);
            RefreshUI();
        }
    }

    public void RefreshUI()
    {
        label_fight.text = _chestDetailInfo.TargetValue.ToString();
        switch (_chestDetailInfo.Status)
        {
            case ActivityDetailStatus.FINISHED:
                // Claimed chests use the "_2" sprite variant, so Id 3 gives 4.6_xiang_3_2. Only a
                // ready chest shows the glow.
                Chest.spriteName = "4.6_xiang_"+Id+"_2";
                activeSpine.gameObject.SetActive(false);
                break;
            case ActivityDetailStatus.COMPLETE_BUT_NOT_RECEIVED:
                Chest.spriteName = "4.6_xiang_" + Id;
                 activeSpine.gameObject.SetActive(true);
                break;
            case ActivityDetailStatus.NOT_COMPLETE:
                Chest.spriteName = "4.6_xiang_" + Id;
                activeSpine.gameObject.SetActive(false);
                break;
            default:
                break;
        }
        
    }
}
