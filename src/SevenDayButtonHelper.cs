/*
 * Drives one day button of the seven-day activity. SetButton swaps between the selected and
 * unselected sprites, then refreshes the lock and new-reward markers by comparing the seven-day
 * manager's state against ButtonDay.
 */
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

public class SevenDayButtonHelper : MonoBehaviour {
    /// <summary>
    /// These are public, but Awake overwrites both with the children found by name.
    /// </summary>
    public GameObject haveNew;
    public GameObject lock1;

    public int ButtonDay { get; set; }

    private void Awake() {
        LoadContent();
    }

    private void LoadContent() {
        haveNew = MMUIHelper.FindDeepChild(gameObject, "haveNew").gameObject;
        lock1 = MMUIHelper.FindDeepChild(gameObject, "lock1").gameObject;
    }

    private void Start() {
    }

    private void Update() {
    }

    public void SetButton(bool isActive) {
        if (!isActive) {
            // The button's normal sprite changes too, or NGUI would restore the old sprite after
            // hover or press.
            GetComponent<UISprite>().spriteName = "4.6_button_1";
            GetComponent<UIButton>().normalSprite = "4.6_button_1";
        } else {
            GetComponent<UISprite>().spriteName = "4.6_button_2";
            GetComponent<UIButton>().normalSprite = "4.6_button_2";
        }
        RefreshNew();
        RefreshLock();
    }

    public void RefreshLock() {
        // A day unlocks once the open day reaches it: open day 3 unlocks days up to 3 and keeps
        // day 4 locked.
        if ((int)Singleton<HappySevenDayManager>.Instance.OpenDay >= ButtonDay) {
            lock1.SetActive(false);
        } else {
            lock1.SetActive(true);
        }
    }

    public void RefreshNew() {
        HappySevenDayManager manager = Singleton<HappySevenDayManager>.Instance;
        if (manager.IsActivityClose || manager.IsSevenDayClose) {
            haveNew.SetActive(false);
            return;
        }
        // The badge shows if any activity of this day is completed, not yet received and not
        // beyond the current open day.
        HappySevenActivityInfo pending = manager.AllHappySevenActivityInfo.Find(t =>
            t.OpenDay == ButtonDay && t.IsCompleted && !t.IsReceived && !(t.OpenDay > (int)Singleton<HappySevenDayManager>.Instance.OpenDay));
        haveNew.SetActive(pending != null);
    }
}
