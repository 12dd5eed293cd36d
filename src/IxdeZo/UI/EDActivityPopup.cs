using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    /// <summary>
    /// The activities window (the hub's btn_activity). The view pairs each page with the activity
    /// that it shows (models[i] with pages[i]); each open activity gets a button ("btn_" and its
    /// page's name) that shows its page, and the first open one is shown on opening. A button's
    /// new marker shows while one of the activity's rewards is due. A ranking that arrives or a
    /// privilege gift bought ("RefreshActivityData" on "Activity") redraws the page shown.
    /// </summary>
    public class EDActivityPopup : MMUIBaseWindow
    {
        [SerializeField]
        private GameObject buttonPrefab;
        [SerializeField]
        private ActivityModel[] models;
        [SerializeField]
        private BaseSecondPage[] pages;

        private UIGrid buttonGrid;
        private GameObject btn_close;
        private readonly List<GameObject> buttons = new List<GameObject>();
        private int current = -1;

        public void Register(string type)
        {
            Singleton<MessageManager>.Instance.AddListener(EventHandler, type);
        }

        public void EventHandler(string key, Hashtable hash)
        {
            if (!gameObject.activeSelf)
            {
                return;
            }
            if (key == "GetActivityReward")
            {
                RefreshNew();
            }
            if (key == "ActivityEnd")
            {
                RefreshButtons();
            }
            if (key == "RefreshActivityData" && current >= 0)
            {
                pages[current].RefreshUI();
            }
        }

        public override void LoadContent()
        {
            buttonGrid = MMUIHelper.FindDeepChild<UIGrid>(gameObject, "buttonGrid");
            btn_close = MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject;
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            Register("Data");
            Register("Activity");
            UIEventListener.Get(btn_close).onClick = go => MMUIManager.Instance.CloseWindow("EDActivityPopup");
            for (int i = 0; i < pages.Length; i++)
            {
                GameObject button = Instantiate(buttonPrefab);
                button.name = "btn_" + pages[i].name;
                button.transform.SetParent(buttonGrid.transform, false);
                MMUIHelper.FindDeepChild<UILabel>(button, "label_name").text = models[i].ToString();
                int index = i;
                UIEventListener.Get(button).onClick = go => ShowPage(index);
                buttons.Add(button);
            }
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            current = -1;
            RefreshButtons();
        }

        /// <summary>
        /// Shows the buttons of the open activities; the page shown stays if its activity is still
        /// open, else the first open one is shown (none when nothing is open).
        /// </summary>
        public void RefreshButtons()
        {
            int first = -1;
            for (int i = 0; i < pages.Length; i++)
            {
                bool open = EDActivityManager.Instance.CheckActivityModel(models[i]);
                buttons[i].SetActive(open);
                if (open && first < 0)
                {
                    first = i;
                }
            }
            buttonGrid.enabled = true;
            if (current < 0 || !EDActivityManager.Instance.CheckActivityModel(models[current]))
            {
                ShowPage(first);
            }
            RefreshNew();
        }

        public void ShowPage(int index)
        {
            foreach (BaseSecondPage page in pages)
            {
                page.gameObject.SetActive(false);
            }
            current = index;
            if (index < 0)
            {
                return;
            }
            pages[index].gameObject.SetActive(true);
            pages[index].SetActivityInfo(EDActivityManager.Instance.GetActivity(models[index]));
            pages[index].RefreshUI();
        }

        public void RefreshNew()
        {
            for (int i = 0; i < pages.Length; i++)
            {
                ActivityInfo activity = EDActivityManager.Instance.GetActivity(models[i]);
                bool due = false;
                if (activity != null)
                {
                    foreach (ActivityDetailInfo detail in activity.DetailDic.Values)
                    {
                        due |= detail.Status == ActivityDetailStatus.COMPLETE_BUT_NOT_RECEIVED;
                    }
                }
                buttons[i].GetComponent<ActivityButtonUI>().SetNewState(due);
            }
        }
    }
}
