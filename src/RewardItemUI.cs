using IxdeZo.Data;
using IxdeZo.UI;
using UnityEngine;
using FensaVel.UI;

/// <summary>
/// Shows an item reward: the item's icon on this sprite, its frame and the count ("x3").
/// </summary>
public class RewardItemUI : MonoBehaviour, IRewardSet
{
    private UISprite frame;
    private UILabel label_num;

    void Awake()
    {
        frame = MMUIHelper.FindDeepChild<UISprite>(gameObject, "frame");
        label_num = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_num");
    }

    public void SetThisRewardInfo(CommonRewardData reward)
    {
        GetComponent<UISprite>().spriteName = ItemUIUtil.GetItemSpriteName(reward.Item);
        frame.spriteName = ItemUIUtil.GetItemFrameSpriteName(reward.Item);
        label_num.text = MMUIHelper.BuildString("x", reward.Value);
    }
}
