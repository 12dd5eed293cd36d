/*
 * Builds one row of a world boss kill-reward list. Awake finds the row's child widgets by name,
 * registers on the "Data" channel and wires the receive button. InitializeMailColumn must then be
 * given a boss record; it fills in the icon, up to two rewards, the title, the progress text and
 * the button state. Clicking receive shows and grants the rewards, then marks that LevelID as
 * taken in the WorldBossManager record list. That shared list is saved and a
 * "refreshWorldBossLoot" event is cast, and the same list decides whether the claimed marker
 * shows.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using XLua;
using UnityEngine;
using IxdeZo.Data;
using FensaVel.UI;

namespace IxdeZo.UI
{
    /// <summary>
    /// Hotfix and LuaCallCSharp mark the class for XLua, so Lua can patch and call its methods.
    /// </summary>
    [Hotfix]
    [LuaCallCSharp]
    public class WorldBossKillRewardColumnUI : MonoBehaviour
    {
        private GameObject TitleLabel;
        private GameObject AlreadyRec;
        private GameObject RecieveButton;
        private UILabel progressLabel;
        private UILabel rewardLabel1;
        private UILabel rewardLabel2;
        private UISprite rewardIcon1;
        private UISprite rewardIcon2;
        private UISprite bossIcon;
        private MailData thisMailData = new MailData();
        /// <summary>
        /// Set by InitializeMailColumn. The click handler reads its LevelID, so a row must be
        /// initialized before its button is pressed.
        /// </summary>
        private WorldBossData thisBossData;

        /// <summary>
        /// Holds at most two rewards, rebuilt on each InitializeMailColumn call and used as-is by
        /// the click handler.
        /// </summary>
        private List<CommonRewardData> worldBossRewardDataList = new List<CommonRewardData>();

        public void Register(string type)
        {
            Singleton<MessageManager>.Instance.AddListener(EventHandler, type);
        }

        public void Obsolete()
        {
        }

        public void EventHandler(string key, Hashtable hash)
        {
        }

        void Awake()
        {
            // These lookups depend on the exact child names in the row's hierarchy, and "icon"
            // supplies the boss sprite.
            TitleLabel = MMUIHelper.FindDeepChild(gameObject, "TitleLabel").gameObject;
            AlreadyRec = MMUIHelper.FindDeepChild(gameObject, "AlreadyRec").gameObject;
            bossIcon = MMUIHelper.FindDeepChild(gameObject, "icon").gameObject.GetComponent<UISprite>();
            RecieveButton = MMUIHelper.FindDeepChild(gameObject, "RecieveButton").gameObject;
            progressLabel = MMUIHelper.FindDeepChild(gameObject, "progressLabel").gameObject.GetComponent<UILabel>();
            rewardLabel1 = MMUIHelper.FindDeepChild(gameObject, "rewardLabel1").gameObject.GetComponent<UILabel>();
            rewardLabel2 = MMUIHelper.FindDeepChild(gameObject, "rewardLabel2").gameObject.GetComponent<UILabel>();
            rewardIcon1 = MMUIHelper.FindDeepChild(gameObject, "rewardicon1").gameObject.GetComponent<UISprite>();
            rewardIcon2 = MMUIHelper.FindDeepChild(gameObject, "rewardicon2").gameObject.GetComponent<UISprite>();

            Register("Data");

            UIEventListener.Get(RecieveButton).onClick = OnRecieveButtonClick;
        }

        private void OnRecieveButtonClick(GameObject button)
        {
            // The popup is shown first, then the rewards are granted and logged under the
            // GuildBossKill change type.
            RewardHelper.ShowCommonRewardPopup(worldBossRewardDataList, 0, 0);
            RewardHelper.GetReward(worldBossRewardDataList, RewardSourceType.WorldBoss);
            RewardHelper.RewardFigureOut(worldBossRewardDataList, IxviVexDataLog.ChangeType.GuildBossKill);
            // LevelID is 1-based, so stage N is stored at index N-1. A record list shorter than
            // LevelID is padded with untaken stages first, matching the display check.
            while (Singleton<WorldBossManager>.Instance.BossKillPrizeRecordList.Count < thisBossData.LevelID)
            {
                Singleton<WorldBossManager>.Instance.BossKillPrizeRecordList.Add(false);
            }
            Singleton<WorldBossManager>.Instance.BossKillPrizeRecordList[thisBossData.LevelID - 1] = true;
            Singleton<WorldBossManager>.Instance.SaveWorldBossModuleCommonData();
            // Listeners on "Data" are told the claim record changed so they can refresh.
            Singleton<MessageManager>.Instance.CastEvent("Data", "refreshWorldBossLoot");
        }

        public void InitializeMailColumn(WorldBossData thisData, bool isAvailable)
        {
            thisBossData = thisData;
            // The icon follows the level band: 1–50 uses WBOSS_1, 51–100 uses WBOSS_2, and
            // anything above uses WBOSS_3.
            if (thisData.LevelID <= 50)
            {
                bossIcon.spriteName = "WBOSS_1";
            }
            else if (thisData.LevelID <= 100)
            {
                bossIcon.spriteName = "WBOSS_2";
            }
            else
            {
                bossIcon.spriteName = "WBOSS_3";
            }

            List<CommonRewardData> newRewardList = new List<CommonRewardData>();

            // A prize slot whose value is 0 is skipped, so if slot 1 is empty, slot 2's reward
            // ends up at index 0. Enum.Parse needs PrizeType to be an exact CommonRewardType
            // member name and throws otherwise.
            if (thisData.PrizeValue1 != 0)
            {
                CommonRewardData tmpData = new CommonRewardData(
                 (CommonRewardType)Enum.Parse(typeof(CommonRewardType),
                 thisData.PrizeType1), thisData.PrizeID1, thisData.PrizeValue1
                 );
                newRewardList.Add(tmpData);
            }
            if (thisData.PrizeValue2 != 0)
            {
                CommonRewardData tmpData = new CommonRewardData(
                 (CommonRewardType)Enum.Parse(typeof(CommonRewardType),
                 thisData.PrizeType2), thisData.PrizeID2, thisData.PrizeValue2
                 );
                newRewardList.Add(tmpData);
            }

            worldBossRewardDataList = newRewardList;
            // The button and marker are reset to the claimable look first, so each call starts
            // from the same state whatever an earlier call set.
            RecieveButton.SetActive(false);
            RecieveButton.GetComponent<UISprite>().spriteName = "4.1_button_1_2";
            RecieveButton.GetComponent<UIButton>().normalSprite = "4.1_button_1_2";
            MMUIHelper.FindDeepChild(RecieveButton, "ButtonLabel").gameObject.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_145");
            RecieveButton.GetComponent<UIButton>().enabled = true;
            RecieveButton.GetComponent<BoxCollider>().enabled = true;
            AlreadyRec.SetActive(false);

            // The Count check guards the index: a list shorter than LevelID counts as not yet
            // claimed.
            if (Singleton<WorldBossManager>.Instance.BossKillPrizeRecordList.Count >= thisData.LevelID
                && Singleton<WorldBossManager>.Instance.BossKillPrizeRecordList[thisData.LevelID - 1])
            {
                AlreadyRec.SetActive(true);
            }
            else
            {
                RecieveButton.SetActive(true);
            }

            // An unavailable boss overrides the claim state: the button shows its other sprite and
            // label with clicks disabled, and the claimed marker is hidden.
            if (!isAvailable)
            {
                RecieveButton.SetActive(true);
                RecieveButton.GetComponent<UISprite>().spriteName = "4.1_button_1_1";
                RecieveButton.GetComponent<UIButton>().normalSprite = "4.1_button_1_1";
                MMUIHelper.FindDeepChild(RecieveButton, "ButtonLabel").gameObject.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_146");
                RecieveButton.GetComponent<BoxCollider>().enabled = false;
                RecieveButton.GetComponent<UIButton>().enabled = false;
                AlreadyRec.SetActive(false);
            }

            // The title shows the level within its band of 50, so LevelID 73 gives 23. A multiple
            // of 50 gives 0, which is replaced with 50 below.
            TitleLabel.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_252",
                (thisBossData.LevelID % 50).ToString());
            if ((thisBossData.LevelID % 50) == 0)
            {
                TitleLabel.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_252",50);
            }

            // For BossType 2, current BossID 61 and LevelID 73, this gives 61-1-100+50 = 10 over
            // 73-100+50 = 23, so the text reads "10/23".
            progressLabel.text = (Singleton<WorldBossManager>.Instance.CurWorldBossData.BossID - 1 - Singleton<WorldBossManager>.Instance.CurWorldBossData.BossType * 50 + 50).ToString() + "/"
                 + (thisBossData.LevelID - Singleton<WorldBossManager>.Instance.CurWorldBossData.BossType * 50 + 50).ToString();

            // Each label is set only when its slot holds the expected type, CourageEssence first
            // and Gold second. Otherwise the label keeps whatever text it had before.
            if (worldBossRewardDataList.Count > 0 && worldBossRewardDataList[0].RewardType == CommonRewardType.CourageEssence)
            {
                rewardLabel1.text = worldBossRewardDataList[0].Value.ToString();
            }

            if (worldBossRewardDataList.Count > 1 && worldBossRewardDataList[1].RewardType == CommonRewardType.Gold)
            {
                rewardLabel2.text = worldBossRewardDataList[1].Value.ToString();
            }
        }
    }
}
