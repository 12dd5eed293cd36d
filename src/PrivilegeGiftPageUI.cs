/*
 * Shows the privilege gift activity as a recycled scroll list. RefreshUI fetches that activity's
 * details, sorts them with the activity detail comparer, wraps each in an item data object and
 * hands the list to the scroll view. The scroll view then calls back OnInitFriendslData to bind
 * each widget it sets up.
 */
using System.Collections.Generic;
using FensaVel.UI;
using IxdeZo.Data;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class PrivilegeGiftPageUI : BaseSecondPage {
    private UITexture announcement;
    private LoopScrollView contentPanel;

    private void LoadContent() {
        announcement = MMUIHelper.FindDeepChild<UITexture>(gameObject, "announcement");
        contentPanel = MMUIHelper.FindDeepChild<LoopScrollView>(gameObject, "contentPanel");
        label_timecount = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_timecount");
    }

    public void Awake() {
        LoadContent();
        ActivityTips = IxdeZo.LocalizationHelper.FormatString("LOCAL_TEXT_CS_476");
    }

    public override void RefreshUI() {
        RefreshActivity();
    }

    public void RefreshActivity() {
        List<LoopItemData> loopItems = new List<LoopItemData>();
        List<PriviGiftDetailInfo> giftDetails = new List<PriviGiftDetailInfo>();
        ActivityInfo activity = Singleton<EDActivityManager>.Instance.GetActivity(ActivityModel.特权礼包);
        foreach (ActivityDetailInfo detail in activity.DetailDic.Values) {
            // The cast yields null for any detail that is not a PriviGiftDetailInfo, and that null
            // is still added and wrapped.
            giftDetails.Add(detail as PriviGiftDetailInfo);
        }
        giftDetails.Sort(new ActivityDetailComparer<PriviGiftDetailInfo>());
        for (int i = 0; i < giftDetails.Count; i++) {
            PriGiftItemUI.TimeLimitedItemData itemData = new PriGiftItemUI.TimeLimitedItemData(giftDetails[i]);
            loopItems.Add(itemData);
        }
        // The callback runs for each widget the scroll view sets up, so the widget prefab must
        // carry a PriGiftItemUI.
        contentPanel.CommonInitOrReset(loopItems, new LoopScrollView.ItemInitDelegate(OnInitFriendslData));
    }

    private void OnInitFriendslData(LoopItemObject activity, LoopItemData itemData) {
        PriGiftItemUI.TimeLimitedItemData data = itemData as PriGiftItemUI.TimeLimitedItemData;
        PriGiftItemUI itemUI = activity.widget.GetComponent<PriGiftItemUI>();
        itemUI.SetThisActivity(data.thisActivity);
    }
}
