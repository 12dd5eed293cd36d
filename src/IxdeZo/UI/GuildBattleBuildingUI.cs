/*
 * Drives one building icon on the battle map. SetBuildingUI stores the building's data, then picks
 * a sprite and decides which bars to show from three things: the manager's battle state, whether
 * the player is enlisted, and the building's guards. A click opens the building detail popup with
 * the stored data. Awake must run before SetBuildingUI, because it looks up the sprite, bars and
 * labels that SetBuildingUI writes to. Clicks read thisBuildInfo, so they always use whatever
 * SetBuildingUI last stored.
 */
using UnityEngine;
using IxdeZo.Data;

namespace IxdeZo.UI
{
	[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
	[XLua.LuaCallCSharp(XLua.GenFlag.No)]
	public class GuildBattleBuildingUI : MonoBehaviour {
        /// <summary>
        /// Last building passed to SetBuildingUI. It stays null until then and is sent as
        /// "buildInfo" to the detail popup on click.
        /// </summary>
        public BuildingDetailInfo thisBuildInfo;
        UISprite buildIcon;
        GameObject bonusBar;
        GameObject guardBar;
        UILabel bonusLabel;
        UILabel guardLabel;

		void Awake () {

            LoadContent();
            UIEventListener.Get(gameObject).onClick = OnBuildClick;
		}

        void LoadContent()
        {
            buildIcon = gameObject.GetComponent<UISprite>();
            bonusBar = FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "bonusBar").gameObject;
            guardBar = FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "guardBar").gameObject;
            bonusLabel = FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "bLabel").gameObject.GetComponent<UILabel>();
            guardLabel = FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "gLabel").gameObject.GetComponent<UILabel>();
        }
		
        public void SetBuildingUI(BuildingDetailInfo info)
        {
            thisBuildInfo = info;


            BattleStateEnum currentState = GuildBattleManager.Instance.CurrentBattleState;


            // Only Preparing and Fighting can show bars; any other state falls through to the
            // common sprite with both bars hidden.
            if (currentState == BattleStateEnum.Preparing || currentState == BattleStateEnum.Fighting)
            {
                // A player who is not enlisted sees only the common sprite, with no bonus and no
                // guard count.
                if (!GuildBattleManager.Instance.IsEnlisted)
                {
                    buildIcon.spriteName = GuildBattleUIUtil.GetCommonSpriteName(info);
                    // normalSprite is set as well because an NGUI UIButton puts its normalSprite
                    // back on the sprite after hover or press, which would otherwise undo the new
                    // spriteName.
                    buildIcon.gameObject.GetComponent<UIButton>().normalSprite = GuildBattleUIUtil.GetCommonSpriteName(info);
                    bonusBar.SetActive(false);
                    guardBar.SetActive(false);
                }
                else
                {

                    // During Preparing every building takes this branch; during Fighting only the
                    // buildings the manager reports as attackable do.
                    if (GuildBattleManager.Instance.CanBeAttack(info) || currentState == BattleStateEnum.Preparing)
                    {
                        // Counts guards not yet defeated. For example, three guards with one
                        // defeated shows "2/3". The denominator is always 3, whatever the list
                        // length.
                        int guardLeftNum = 0;
                        foreach (var guard in info.GuardInfoList)
                        {
                            if (!guard.IsDefeated)
                            {
                                guardLeftNum++;
                            }
                        }
                        buildIcon.spriteName = GuildBattleUIUtil.GetCommonSpriteName(info);
                        buildIcon.gameObject.GetComponent<UIButton>().normalSprite = GuildBattleUIUtil.GetCommonSpriteName(info);
                        bonusBar.SetActive(true);
                        bonusLabel.text = GuildBattleUIUtil.GetBonusString(info);
                        guardBar.SetActive(true);
                        guardLabel.text = guardLeftNum.ToString() + "/3";
                        // With no guards left, Preparing keeps the common look and shows "0/3",
                        // while Fighting switches to the destroyed sprite and hides both bars.
                        if (guardLeftNum == 0)
                        {
                            if (currentState == BattleStateEnum.Preparing)
                            {
                                buildIcon.spriteName = GuildBattleUIUtil.GetCommonSpriteName(info);
                                buildIcon.gameObject.GetComponent<UIButton>().normalSprite = GuildBattleUIUtil.GetCommonSpriteName(info);
                                guardLabel.text = guardLeftNum.ToString() + "/3";
                            }
                            else
                            {
                                buildIcon.spriteName = GuildBattleUIUtil.GetDestroyedSpriteName(info);
                                buildIcon.gameObject.GetComponent<UIButton>().normalSprite = GuildBattleUIUtil.GetDestroyedSpriteName(info);
                                bonusBar.SetActive(false);
                                guardBar.SetActive(false);
                            }
                        }
                    }
                    else
                    {
                        // Enlisted player, Fighting, building not attackable: the bonus is shown
                        // but the guard count is not.
                        buildIcon.spriteName = GuildBattleUIUtil.GetCommonSpriteName(info);
                        buildIcon.gameObject.GetComponent<UIButton>().normalSprite = GuildBattleUIUtil.GetCommonSpriteName(info);
                        bonusBar.SetActive(true);
                        bonusLabel.text = GuildBattleUIUtil.GetBonusString(info);
                        guardBar.SetActive(false);

                        // Here only an empty guard list marks the building destroyed. Defeated
                        // guards still in the list keep it standing, unlike in the branch above.
                        if (info.GuardInfoList.Count == 0)
                        {
                            buildIcon.spriteName = GuildBattleUIUtil.GetDestroyedSpriteName(info);
                            buildIcon.gameObject.GetComponent<UIButton>().normalSprite = GuildBattleUIUtil.GetDestroyedSpriteName(info);
                            bonusBar.SetActive(false);
                        }
                    }

                }
            }
            else
            {
                buildIcon.spriteName = GuildBattleUIUtil.GetCommonSpriteName(info);
                buildIcon.gameObject.GetComponent<UIButton>().normalSprite = GuildBattleUIUtil.GetCommonSpriteName(info);
                bonusBar.SetActive(false);
                guardBar.SetActive(false);
            }
        }

        void OnBuildClick(GameObject btn)
        {
            // Fighting opens the detail popup for any building, Preparing only for a BuildingID
            // below 6, and any other state does nothing.
            if (GuildBattleManager.Instance.CurrentBattleState == BattleStateEnum.Fighting)
            {
                FensaVel.UI.MMUIManager.Instance.OpenWindow("GuildBattleBuildDetailPopup", FensaVel.UI.MMUIHelper.Hash(
                new object[]{
                    "buildInfo", thisBuildInfo
                    }));
            }
            else if (GuildBattleManager.Instance.CurrentBattleState == BattleStateEnum.Preparing)
            {
                if (thisBuildInfo.BuildingID < 6)
                {
                    FensaVel.UI.MMUIManager.Instance.OpenWindow("GuildBattleBuildDetailPopup", FensaVel.UI.MMUIHelper.Hash(
                    new object[]{
                    "buildInfo", thisBuildInfo
                    }));
                }
                else
                {
                    return;
                }
            }
        }
	}
}
