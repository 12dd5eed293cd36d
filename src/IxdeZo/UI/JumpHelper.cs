/*
 * Turns a key string into a UI action. Most keys first check GuiderManager's UnlockedModuleList
 * and show a localized short message when the module is still locked. Some keys also need
 * StageShell to report that a challenge is available. Any key without a branch of its own opens
 * the window of that same name, and a null or empty key does nothing.
 */
using FensaVel;
using FensaVel.UI;
using FensaVel.Guider;
using IxdeZo.Data;
using IxdeZo.Utils;
using IxdeZo.Stage;
namespace IxdeZo.UI
{
    public static class JumpHelper
    {
        public static void JumpTo(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return;
            }
            // PvpWindow opens no window; it enters PVP through PvpManager. When the module is
            // unlocked but no challenge is available, nothing happens and no message is shown.
            if (key == "PvpWindow")
            {
                if (Singleton<GuiderManager>.Instance.UnlockedModuleList.Contains(ModuleEnum.PVP))
                {
                    if (StageShell.Instance.GetChallengeAvailable())
                    {
                        Singleton<PvpManager>.Instance.EnterPvp();
                    }
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_426")});
                    return;
                }
            }
            else if (key == "BuildWindow")
            {
                // BuildWindow opens MeltWindow on its Make page, exactly as MakeWindow does below;
                // the hash passes SelectPage as the key and Make as its value.
                Singleton<MMUIManager>.Instance.OpenWindow("MeltWindow", MMUIHelper.Hash(new object[]
				{
					"SelectPage",
					"Make"
				}));
            }
            else if (key == "FastFightPopup")
            {
                // These unlock-gated keys open the window named by the key itself once their
                // module is unlocked.
                if (Singleton<GuiderManager>.Instance.UnlockedModuleList.Contains(ModuleEnum.FastFight))
                {
                    Singleton<MMUIManager>.Instance.OpenWindow(key);
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_427")});
                    return;
                }
            }
            else if (key == "HeroDetailWindow")
            {
                if (Singleton<GuiderManager>.Instance.UnlockedModuleList.Contains(ModuleEnum.Refine))
                {
                    Singleton<MMUIManager>.Instance.OpenWindow(key);
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_428")});
                    return;
                }
            }
            else if (key == "SkillWindow")
            {
                if (Singleton<GuiderManager>.Instance.UnlockedModuleList.Contains(ModuleEnum.Skill))
                {
                    Singleton<MMUIManager>.Instance.OpenWindow(key);
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_429")});
                    return;
                }
            }
            else if (key == "GeniusWindow")
            {
                if (Singleton<GuiderManager>.Instance.UnlockedModuleList.Contains(ModuleEnum.Genius))
                {
                    Singleton<MMUIManager>.Instance.OpenWindow(key);
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_430")});
                    return;
                }
            }
            else if (key == "DungeonWindow")
            {
                // DungeonWindow needs three checks in turn: the Artifact module unlocked, a
                // challenge available, and no dungeon boss fight in progress. Each failed check
                // shows its own message.
                if (Singleton<GuiderManager>.Instance.UnlockedModuleList.Contains(ModuleEnum.Artifact))
                {
                    if (StageShell.Instance.GetChallengeAvailable())
                    {
                        if (StageShell.Instance.m_FightingDungeonBoss)
                        {
                            MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_431")});
                        }
                        else
                        {
                            Singleton<MMUIManager>.Instance.OpenWindow(key);
                        }
                    }
                    else
                    {
                        MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_432")});
                    }
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_433")});
                }
            }
            else if (key == "TeamWindow")
            {
                // TeamWindow does nothing when no challenge is available, and shows a message only
                // when the Team module is locked.
                if (Singleton<GuiderManager>.Instance.UnlockedModuleList.Contains(ModuleEnum.Team))
                {
                    if (StageShell.Instance.GetChallengeAvailable())
                    {
                        Singleton<MMUIManager>.Instance.OpenWindow("TeamWindow");
                    }
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_434")});
                }
            }
            else if (key == "PetCultivateWindow")
            {
                // Pet cultivation is gated by the PetCommon module.
                if (Singleton<GuiderManager>.Instance.UnlockedModuleList.Contains(ModuleEnum.PetCommon))
                {
                    Singleton<MMUIManager>.Instance.OpenWindow("PetCultivateWindow");
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_435") });
                }

            }
            else if (key == "MakeWindow")
            {
                // Same target and page as BuildWindow.
                Singleton<MMUIManager>.Instance.OpenWindow("MeltWindow", MMUIHelper.Hash(new object[]
				{
					"SelectPage",
					"Make"
				}));
            }
            else if (key == "AdventureWindow")
            {
                // Opens AdventureWindow only once the Adventure module is unlocked.
                if (Singleton<GuiderManager>.Instance.UnlockedModuleList.Contains(ModuleEnum.Adventure))
                {
                    Singleton<MMUIManager>.Instance.OpenWindow("AdventureWindow");
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_436") });
                }
            }
            else
            {
                // Fallback for every other key: the key is used as a window name, with no unlock
                // check.
                Singleton<MMUIManager>.Instance.OpenWindow(key);
            }
        }

    }
}
