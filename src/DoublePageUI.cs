/*
 * Fills one info page for a "double" or discount activity, choosing which one by the public
 * CurrentType. SetActivityInfo writes the time-range label, and RefreshUI sets the title, body and
 * button texts and rebinds btn_go to a jump that also closes the EDActivityPopup window. The body
 * text that RefreshUI sets is copied into ActivityTips and shown by the help button, so RefreshUI
 * must run before the help text is meaningful.
 */
using IxdeZo;
using IxdeZo.Data;
using IxdeZo.UI;
using FensaVel;
using FensaVel.Guider;
using FensaVel.UI;
using System;
using UnityEngine;
using XLua;

[LuaCallCSharp(GenFlag = GenFlag.No)]
public class DoublePageUI : BaseSecondPage
{
    /// <summary>
    /// Must be set before RefreshUI. A value that no case handles leaves the labels and btn_go as
    /// they were.
    /// </summary>
    public DoubleActivityType CurrentType;

    private UILabel label_title;
    private UILabel label_content;
    private UILabel label_btn;

    private GameObject btn_go;

    private void Awake()
    {
        LoadContent();
    }

    private void LoadContent()
    {
        label_timecount = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_timecount");
        label_title = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_title");
        label_content = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_content");
        label_btn = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_btn");
        btn_go = MMUIHelper.FindDeepChild(gameObject, "btn_go").gameObject;
    }

    /// <summary>
    /// A null activity changes nothing.
    /// </summary>
    public override void SetActivityInfo(ActivityInfo activity)
    {
        if (activity == null) { return; }
        // Any BeginDate on or before 1 Jan 1000 shows the single CS_12 text in place of a date
        // range.
        if (activity.BeginDate <= new DateTime(1000, 1, 1))
        {
            label_timecount.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_12");
            return;
        }
        // The pattern gives 12-hour time, the first letter of the AM/PM designator and a literal
        // M: 3 PM on 5 July prints as "07/05 03 PM".
        label_timecount.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_13", activity.BeginDate.ToString("MM/dd hh t\\M"),
            activity.EndDate.ToString("MM/dd hh t\\M"));
    }

    /// <summary>
    /// Each call assigns a new onClick delegate and does not add one, so calling it again does not
    /// stack handlers.
    /// </summary>
    public override void RefreshUI()
    {
        switch (CurrentType)
        {
            case DoubleActivityType.DoubleDungeon:
                label_title.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_39");
                label_content.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_40");
                label_btn.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_41");
                UIEventListener.Get(btn_go).onClick = (go) =>
                {
                    JumpHelper.JumpTo("DungeonWindow");
                    MMUIManager.Instance.CloseWindow("EDActivityPopup");
                };
                break;
            case DoubleActivityType.DoubleSecret:
                label_title.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_42");
                label_content.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_43");
                label_btn.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_44");
                UIEventListener.Get(btn_go).onClick = (go) =>
                {
                    JumpHelper.JumpTo("TeamWindow");
                    MMUIManager.Instance.CloseWindow("EDActivityPopup");
                };
                break;
            case DoubleActivityType.DoublePvp:
                label_title.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_45");
                label_content.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_46");
                label_btn.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_47");
                UIEventListener.Get(btn_go).onClick = (go) =>
                {
                    JumpHelper.JumpTo("PvpWindow");
                    MMUIManager.Instance.CloseWindow("EDActivityPopup");
                };
                break;
            case DoubleActivityType.GeniusDiscount:
                label_title.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_48");
                // The label gets one minus the activity's Para1 as a float, so Para1 "0.8" passes
                // 0.2. GetActivity's result is used without a null check, so the activity must
                // exist. The same applies to the pet and make cases.
                label_content.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_49", 1 - (EDActivityManager.Instance.GetActivity(ActivityModel.十连抽打折).Para1.ToFloat()));
                label_btn.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_50");
                UIEventListener.Get(btn_go).onClick = (go) =>
                {
                    // The store opens, and the popup closes, only if the Genius module is
                    // unlocked. Otherwise a message is shown and the popup stays open.
                    if (GuiderManager.Instance.UnlockedModuleList.Contains(ModuleEnum.Genius))
                    {
                        MMUIManager.Instance.OpenWindow("StoreWindow", MMUIHelper.Hash("Page", "Genius"));
                        MMUIManager.Instance.CloseWindow("EDActivityPopup");
                    }
                    else
                    {
                        MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_430"));
                    }
                };
                break;
            case DoubleActivityType.PetDiscount:
                label_title.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_51");
                label_content.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_52", 1 - (EDActivityManager.Instance.GetActivity(ActivityModel.宠物打折).Para1.ToFloat()));
                label_btn.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_50");
                UIEventListener.Get(btn_go).onClick = (go) =>
                {
                    if (GuiderManager.Instance.UnlockedModuleList.Contains(ModuleEnum.PetCommon))
                    {
                        MMUIManager.Instance.OpenWindow("StoreWindow", MMUIHelper.Hash("Page", "Pet"));
                        MMUIManager.Instance.CloseWindow("EDActivityPopup");
                    }
                    else
                    {
                        MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_CS_TEXT_HYPNUS_4"));
                    }
                };
                break;
            case DoubleActivityType.MakeDiscount:
                label_title.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_53");
                label_content.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_54", 1 - (EDActivityManager.Instance.GetActivity(ActivityModel.铁匠铺打折).Para1.ToFloat()));
                label_btn.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_55");
                UIEventListener.Get(btn_go).onClick = (go) =>
                {
                    MMUIManager.Instance.OpenWindow("MeltWindow", MMUIHelper.Hash("SelectPage", "Make"));
                    MMUIManager.Instance.CloseWindow("EDActivityPopup");
                };
                break;
            // Reaching default leaves label_content unchanged, so ActivityTips gets whatever text
            // it already had.
            default:
                break;
        }
        // The help text is the body text just built, so it follows any change to the case chosen
        // above.
        ActivityTips = label_content.text;
        // btn_help is looked up again on every refresh, and its handler reads ActivityTips when
        // clicked rather than when bound.
        btn_help = MMUIHelper.FindDeepChild(gameObject, "btn_help").gameObject;
        UIEventListener.Get(btn_help).onClick = (go) =>
        {
            MessageHelper.ShowNormalText(ActivityTips, LocalizationHelper.FormatString("LOCAL_TEXT_CS_463"));
        };
    }
}
