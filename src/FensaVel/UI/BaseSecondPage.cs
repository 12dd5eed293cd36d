using IxdeZo;
using IxdeZo.Data;
using UnityEngine;

namespace FensaVel.UI
{
    /// <summary>
    /// The base of the pages that a window shows one at a time (activity, purchase, friend and
    /// setting pages). The window hands a page its activity through SetActivityInfo and redraws it
    /// with RefreshUI. The base shows the activity's time in label_timecount and opens the page's
    /// ActivityTips from btn_help.
    /// </summary>
    public class BaseSecondPage : MonoBehaviour
    {
        public string ActivityTips;
        public UILabel label_timecount;
        public GameObject btn_help;
        public ActivityInfo Activity;

        public virtual void SetActivityInfo(ActivityInfo activity)
        {
            Activity = activity;
            if (activity == null)
            {
                return;
            }
            if (label_timecount != null)
            {
                // An unset begin date (at or before year 1000) shows the fixed text instead of a range.
                label_timecount.text = activity.BeginDate <= new System.DateTime(1000, 1, 1)
                    ? LocalizationHelper.FormatString("LOCAL_TEXT_CS_12")
                    : LocalizationHelper.FormatString("LOCAL_TEXT_CS_13", activity.BeginDate.ToString("MM/dd HH:mm"), activity.EndDate.AddDays(-1).ToString("MM/dd HH:mm"));
            }
            Transform help = MMUIHelper.FindDeepChild(gameObject, "btn_help");
            if (help != null)
            {
                btn_help = help.gameObject;
                UIEventListener.Get(btn_help).onClick = (go) =>
                {
                    MessageHelper.ShowNormalText(ActivityTips, LocalizationHelper.FormatString("LOCAL_TEXT_CS_463"));
                };
            }
        }

        public virtual void RefreshUI()
        {
        }
    }
}
