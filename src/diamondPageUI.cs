/*
 * Shows the recharge event page: money spent on the account, a diamond figure derived from it, the
 * event's time window, a help popup, and a button that swaps the activity popup for the purchase
 * popup. Awake finds the labels and wires the button. SetActivityInfo fills the time text and help
 * handler. RefreshUI reads the totals from SDKPayMentManager.
 */
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;
using XLua;

[LuaCallCSharp]
public  class diamondPageUI : BaseSecondPage
{
    UILabel label_rmb;
    UILabel label_diamond;
    GameObject btn_go;
    public diamondPageUI()
    { }
    void Awake()
    {
        LoadContent();
        UIEventListener.Get(btn_go).onClick = GoPurchase;
        ActivityTips = IxdeZo.LocalizationHelper.FormatString("LOCAL_TEXT_CS_462");
    }
    void LoadContent()
    {
        this.label_rmb = this.gameObject.FindDeepChild<UILabel>("label_rmb");
        this.label_diamond = this.gameObject.FindDeepChild<UILabel>("label_diamond");
		this.label_timecount = this.gameObject.FindDeepChild<UILabel>("label_time");
        this.btn_go = this.gameObject.FindDeepChild("btn_go").gameObject;
        
    }
	public override void SetActivityInfo(IxdeZo.Data.ActivityInfo activity)
	{
        if(activity == null)
        {
            return;
        }
		btn_help = this.gameObject.FindDeepChild("btn_help").gameObject;
		UIEventListener.Get(btn_help).onClick = (go)=>{
			MessageHelper.ShowNormalText(ActivityTips, IxdeZo.LocalizationHelper.FormatString("LOCAL_TEXT_CS_463"));
		};
		// Dates at or before year 1000, such as an unset DateTime, show the fixed text instead of
		// a range; otherwise the end is shown one day earlier, at the same hour.
		if(activity.BeginDate <= new System.DateTime (1000, 1, 1)) {
			label_timecount.text = IxdeZo.LocalizationHelper.FormatString("LOCAL_TEXT_CS_12");
		} else {
			label_timecount.text = IxdeZo.LocalizationHelper.FormatString (
				"LOCAL_TEXT_CS_13"
				, activity.BeginDate.ToString("MM月dd日HH點")
				, activity.EndDate.AddDays(-1).ToString("MM月dd日HH點")
			);
		}
	}

    public override void RefreshUI()
    {
        label_rmb.text = '¥'+Singleton<SDKPayMentManager>.Instance.AccountTotalMoney.ToString();
		// The diamond figure is the money total times 13, so a total of 25 shows ¥25 and 325.
		label_diamond.text = (Singleton<SDKPayMentManager>.Instance.AccountTotalMoney*13 ).ToString();
    }
    private void GoPurchase(GameObject btn)
    {
		Singleton<MMUIManager>.Instance.OpenWindow ("EDPurchasePopup");
		Singleton<MMUIManager>.Instance.CloseWindow ("EDActivityPopup");
    }
   

}
