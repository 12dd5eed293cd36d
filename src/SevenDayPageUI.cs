/*
 * Shows the seven-day login activity as a recycled scroll list and rebuilds it when a reward is
 * claimed. Awake registers for the "Data" message, and EventHandler calls RefreshUI for the
 * GetActivityReward key while the page is active. RefreshActivity sorts the activity's details
 * with the activity detail comparer, wraps each as SingleActivityItemUI item data and passes them
 * to the scroll view.
 */
using System.Collections;
using System.Collections.Generic;
using FensaVel.UI;
using IxdeZo.Data;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class SevenDayPageUI : BaseSecondPage {
    private UITexture announcement;
    private LoopScrollView contentPanel;

    public void Register(string type) {
        Singleton<MessageManager>.Instance.AddListener(new MessageDelegate(EventHandler), type);
    }

    public void Obsolete() {
    }

    public void EventHandler(string key, Hashtable hash) {
        // Messages are ignored while the page is inactive. It still shows current data later,
        // because every RefreshUI reloads the details.
        if (gameObject.activeSelf && key == "GetActivityReward") {
            RefreshUI();
        }
    }

    private void LoadContent() {
        announcement = MMUIHelper.FindDeepChild<UITexture>(gameObject, "announcement");
        contentPanel = MMUIHelper.FindDeepChild<LoopScrollView>(gameObject, "contentPanel");
        label_timecount = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_timecount");
    }

    public void Awake() {
        LoadContent();
        Register("Data");
        ActivityTips = IxdeZo.LocalizationHelper.FormatString("LOCAL_TEXT_CS_478");
    }

    public override void RefreshUI() {
        RefreshActivity();
    }

    public void RefreshActivity() {
        List<LoopItemData> loopItems = new List<LoopItemData>();
        List<ActivityDetailInfo> details = new List<ActivityDetailInfo>();
        ActivityInfo activity = Singleton<EDActivityManager>.Instance.GetActivity(ActivityModel.七日登录);
        foreach (ActivityDetailInfo detail in activity.DetailDic.Values) {
            details.Add(detail);
        }
        details.Sort(new ActivityDetailComparer<ActivityDetailInfo>());
        for (int i = 0; i < details.Count; i++) {
            IxdeZo.UI.SingleActivityItemUI.ActivityItemData itemData = new IxdeZo.UI.SingleActivityItemUI.ActivityItemData(details[i]);
            loopItems.Add(itemData);
        }
        // Each refresh builds a new item list from the activity's current details. The callback
        // binds each widget's SingleActivityItemUI to its detail, so the widget prefab must carry
        // that component.
        contentPanel.CommonInitOrReset(loopItems, new LoopScrollView.ItemInitDelegate(OnInitFriendslData));
    }

    private void OnInitFriendslData(LoopItemObject activity, LoopItemData itemData) {
        IxdeZo.UI.SingleActivityItemUI.ActivityItemData data = itemData as IxdeZo.UI.SingleActivityItemUI.ActivityItemData;
        IxdeZo.UI.SingleActivityItemUI itemUI = activity.widget.GetComponent<IxdeZo.UI.SingleActivityItemUI>();
        itemUI.SetThisActivity(data.thisActivityDetail);
    }
}
