/*
 * Shows one dungeon's boss card: its name, boss level, a lock notice and a 3D boss model picked
 * from the serialized prefab list by model name. Awake finds the child widgets, so SetDungeonId
 * must be called after Awake. SetDungeonId chooses which tier to show from the hero's progress,
 * and RefreshUI then rewrites the labels and rebuilds the model.
 */
using FensaVel.UI;
using UnityEngine;
using IxdeZo.Data;
using System.Collections.Generic;

namespace IxdeZo.UI
{
    public class DungeonBossItemUI : MonoBehaviour
    {
        public int dungeonId { get; private set; }

        UILabel label_name;
        UILabel label_level;
        GameObject lockInfo;
        Transform platForm;
        UILabel label_unlockStage;

        [SerializeField]
        List<GameObject> bossPrefabList;

        DungeonInfo thisDungeonInfo;


        void Awake()
        {
            LoadContent();
        }

        void LoadContent()
        {
            label_name = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_name");
            label_level = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_level");
            lockInfo = MMUIHelper.FindDeepChild(gameObject, "lockInfo").gameObject;
            label_unlockStage = MMUIHelper.FindDeepChild<UILabel>(lockInfo, "label_need");

            platForm = MMUIHelper.FindDeepChild(gameObject, "platform");

        }

        public void SetDungeonId(int id)
        {
            dungeonId = id;
            List<DungeonInfo> dungeonList = DungeonManager.Instance.AllDungeonList[dungeonId];
            DungeonInfo firstDungeon = dungeonList[0];

            // The dungeon counts as unlocked only when CurMaxStage is strictly greater than the
            // first tier's UnlockStageId: for example, an unlock stage of 10 with a max of 10
            // still shows the lock.
            if ((int)User.Me.CurHero.CurMaxStage > firstDungeon.UnlockStageId)
            {
                lockInfo.SetActive(false);
                // The pass list value is compared with the tier count. A value past the count,
                // such as 6 with 5 tiers, falls back to the last tier, dungeonList[4].
                int curLevelId = User.Me.CurHero.DungeonPassList[dungeonId];
                if (curLevelId <= dungeonList.Count)
                {
                    thisDungeonInfo = dungeonList.Find(d => d.LevelId == curLevelId);
                }
                else
                {
                    thisDungeonInfo = dungeonList[dungeonList.Count - 1];
                }
            }
            else
            {
                lockInfo.SetActive(true);
                // A locked card shows the first tier, and its notice is the localized prefix
                // followed by the local name of the unlocking stage.
                label_unlockStage.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_68") + StageManager.Instance.StageInfoList.Find(s => s.ID == firstDungeon.UnlockStageId).LocalName;
                thisDungeonInfo = firstDungeon;
            }

            RefreshUI();

        }

        private void RefreshUI()
        {
            label_name.text = thisDungeonInfo.LocalName;
            label_level.text = "Lv" + thisDungeonInfo.BossLevel;

            CreateBossShowModel();
        }

        void CreateBossShowModel()
        {
            // Removes the previous model first, so repeated refreshes leave a single model on the
            // platform.
            MMUIHelper.DestroyAllChildren(platForm);

            // Copies position and scale from the matching prefab but always sets rotation to 180
            // degrees around Y.
            GameObject source = bossPrefabList.Find(bp => bp.name == thisDungeonInfo.ModelName);
            GameObject model = GameObject.Instantiate(source);
            model.transform.SetParent(platForm);
            model.transform.localPosition = source.transform.localPosition;
            model.transform.localRotation = Quaternion.Euler(0, -180, 0);
            model.transform.localScale = source.transform.localScale;
        }
    }
}
