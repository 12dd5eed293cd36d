using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// One guard slot of a building's detail: the guard's name, power and whether it is defeated,
    /// or an empty slot. A guard's click asks for its battle setup (its defense detail); an empty
    /// slot of our building while Preparing asks for the guild's members, whose reply opens the
    /// choice of a defender.
    /// </summary>
    public class GuildBattleGuardStatusUI : MonoBehaviour
    {
        private BuildingDetailInfo buildInfo;
        private GuardPlayerInfo guard;

        void Awake()
        {
            UIEventListener.Get(gameObject).onClick = OnGuardClick;
        }

        public void Init(BuildingDetailInfo info, GuardPlayerInfo guardInfo)
        {
            buildInfo = info;
            guard = guardInfo;
            Show(true);
            MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_name").text = guardInfo.UserHeroName;
            MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_power").text = guardInfo.FightPower.ToString();
            MMUIHelper.FindDeepChild(gameObject, "defeated").gameObject.SetActive(guardInfo.IsDefeated);
        }

        public void InitEmpty(BuildingDetailInfo info)
        {
            buildInfo = info;
            guard = null;
            Show(false);
        }

        private void Show(bool hasGuard)
        {
            MMUIHelper.FindDeepChild(gameObject, "label_name").gameObject.SetActive(hasGuard);
            MMUIHelper.FindDeepChild(gameObject, "label_power").gameObject.SetActive(hasGuard);
            MMUIHelper.FindDeepChild(gameObject, "defeated").gameObject.SetActive(false);
            MMUIHelper.FindDeepChild(gameObject, "empty").gameObject.SetActive(!hasGuard);
        }

        private void OnGuardClick(GameObject go)
        {
            if (guard != null)
            {
                Singleton<GuildBattleManager>.Instance.GetPlayerBattleInfo(guard.HeroUUID);
            }
            else if (Singleton<GuildBattleManager>.Instance.CurrentBattleState == BattleStateEnum.Preparing && buildInfo.BuildingID < 6)
            {
                Singleton<GuildDataManager>.Instance.GetGuildMemberList();
            }
        }
    }
}
