/*
 * The task window ("EDTaskPopup"), which the honour tips' first shortcut (HonourSkillTipsPopupUI,
 * JumpHelper) opens: EDTaskManager's daily tasks, its liveness
 * chests (with the day's liveness) and its achievements, and the tasks that the hero's next
 * upgrade waits for (UpgradeManager.CurrentUpgradeTaskList), a row each: its name, its progress,
 * btn_get while it is completed and not received, "received" once it is. btn_get receives the task
 * through EDTaskManager (a VIP value reward first goes to the server); btn_close closes the window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class EDTaskPopup : MMUIBaseWindow
    {
        [SerializeField]
        private GameObject taskItem;

        private Transform dailyList, chestList, achievementList, upgradeList;
        private UILabel label_liveness;

        public override void LoadContent()
        {
            dailyList = MMUIHelper.FindDeepChild(gameObject, "dailyList");
            chestList = MMUIHelper.FindDeepChild(gameObject, "chestList");
            achievementList = MMUIHelper.FindDeepChild(gameObject, "achievementList");
            upgradeList = MMUIHelper.FindDeepChild(gameObject, "upgradeList");
            label_liveness = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_liveness");
            UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject).onClick = delegate { MMUIManager.Instance.CloseWindow("EDTaskPopup"); };
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            Singleton<MessageManager>.Instance.AddListener(EventHandler, "Data");
        }

        public void EventHandler(string key, Hashtable hash)
        {
            if (gameObject.activeSelf && (key == "SetTaskValue" || key == "ReceiveTask"))
            {
                RefreshUI();
            }
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // The tasks that read their progress from the hero's data read it again.
            Singleton<EDTaskManager>.Instance.RefreshData();
            Singleton<UpgradeManager>.Instance.RefreshData();
            RefreshUI();
        }

        private void RefreshUI()
        {
            EDTaskManager tasks = Singleton<EDTaskManager>.Instance;
            label_liveness.text = tasks.TotalLiveness.ToString();
            ShowTasks(dailyList, tasks.CurrentSortedDailyTaskList.ConvertAll<BaseTaskInfo>(t => t));
            ShowTasks(chestList, tasks.CurrentChestTaskList.ConvertAll<BaseTaskInfo>(t => t));
            ShowTasks(achievementList, tasks.CurrentSortedAchievementTaskList.ConvertAll<BaseTaskInfo>(t => t));
            ShowTasks(upgradeList, Singleton<UpgradeManager>.Instance.CurrentUpgradeTaskList.ConvertAll<BaseTaskInfo>(t => t));
        }

        private void ShowTasks(Transform list, List<BaseTaskInfo> taskList)
        {
            MMUIHelper.DestroyAllChildren(list);
            for (int i = 0; i < taskList.Count; i++)
            {
                BaseTaskInfo task = taskList[i];
                GameObject go = RewardHelper.AddPrefab(list, Instantiate(taskItem), Vector3.one, new Vector3(0, i * -80, 0));
                go.name = "task_" + task.ID;
                MMUIHelper.FindDeepChild<UILabel>(go, "label_name").text = task.LocalName;
                MMUIHelper.FindDeepChild<UILabel>(go, "label_process").text = MMUIHelper.BuildString(task.CurrentValue, "/", task.TargetValue);
                GameObject btn_get = MMUIHelper.FindDeepChild(go, "btn_get").gameObject;
                btn_get.SetActive(task.IsCompleted && !task.IsReceived);
                UIEventListener.Get(btn_get).onClick = delegate { Singleton<EDTaskManager>.Instance.ReceiveTaskForServer(task); };
                MMUIHelper.FindDeepChild(go, "received").gameObject.SetActive(task.IsReceived);
            }
        }
    }
}
