using System.Collections;
using System.Collections.Generic;
using FensaVel.UI;
using IxdeZo.Stage;

namespace IxdeZo.Data
{
    /// <summary>
    /// The secret realms of the team (TeamWindow): the realms of the secret stage table with the
    /// layers the hero has passed, the team mate chosen in TeamPlayerPopup, and the realm fight:
    /// the hero and the team mate's hero against a layer's monsters and its boss (TeamFightWindow).
    /// A won layer counts and gives the realm's gold.
    /// </summary>
    public class SecretStageManager : Singleton<SecretStageManager>
    {
        public List<TeamSecretInfo> AllSecretInfoList = new List<TeamSecretInfo>();
        public FriendInfo MyTeammate;
        public TeamSecretInfo CurrentSecretInfo = new TeamSecretInfo();

        [SingletonData("Init")]
        public override void InitLocalData()
        {
            LocalData.Instance.SecretStageDataList.ForEach(data => AllSecretInfoList.Add(new TeamSecretInfo(data)));
        }

        [SingletonData("NewHeroData")]
        public override void InitNewHeroData()
        {
            AllSecretInfoList.ForEach(t => { t.CurrentLayer = 0; t.HasAllPass = false; });
            MyTeammate = null;
            CurrentSecretInfo = new TeamSecretInfo();
        }

        [SingletonData("LoadData")]
        public void Load()
        {
            InitNewHeroData();
        }

        /// <summary>
        /// The realms may be reset once one of them is finished.
        /// </summary>
        public bool IsResetAvailable
        {
            get { return AllSecretInfoList.Exists(t => t.IsFinished); }
        }

        public void ResetSecretData()
        {
            AllSecretInfoList.ForEach(t => t.CurrentLayer = 0);
            MessageManager.Instance.CastEvent("Data", "ResetSecret");
        }

        public void SelectTeamMate(FriendInfo friend)
        {
            MyTeammate = friend;
            MessageManager.Instance.CastEvent("Data", "selectTeamMate");
        }

        /// <summary>
        /// Fights the realm's next layer.
        /// </summary>
        public void ChooseSecret(TeamSecretInfo info)
        {
            CurrentSecretInfo = info;
            MMUIManager.Instance.OpenWindow("TeamFightWindow");
            StageShell.Instance.StartSecretFight();
        }

        /// <summary>
        /// The end of a realm fight (StageShell): a win passes the layer and gives the realm's
        /// gold; either way the team window shows again.
        /// </summary>
        public void EndSecretFight(bool isWin)
        {
            if (isWin)
            {
                CurrentSecretInfo.CurrentLayer++;
                CurrentSecretInfo.HasAllPass |= CurrentSecretInfo.IsFinished;
                List<CommonRewardData> rewards = new List<CommonRewardData> { new CommonRewardData(CommonRewardType.Gold, CurrentSecretInfo.RewardGold) };
                RewardHelper.GetReward(rewards, RewardSourceType.TeamSecret);
                RewardHelper.ShowCommonRewardPopup(rewards);
            }
            MMUIManager.Instance.CloseWindow("TeamFightWindow");
            MMUIManager.Instance.OpenWindow("TeamWindow");
        }
    }
}
