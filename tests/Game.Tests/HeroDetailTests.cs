/*
 * Tests the hero-detail screens: geniuses, skills, the artifact tier, totems, power, fashion,
 * renaming and upgrading. HeroDetailTests runs inside the process through a shared GameFixture. It
 * sends commands with GameFixture.Command, which returns the text of show commands, and reads or
 * sets User.Me.CurHero and the managers directly. Because every test in it shares one hero, a test
 * that changes the hero puts the change back or starts by clearing what it needs.
 * HeroDetailPlayerTests instead starts a separate PlayerRun for each script and asserts on its
 * screen and log text. It covers the task window, the rebirth and the artifact tier on a new hero.
 */
using System.Linq;
using System.Text.RegularExpressions;
using FensaVel.UI;
using IxdeZo;
using IxdeZo.Data;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Tests in one xUnit collection share the collection's fixture and do not run in parallel with
    /// each other, which the shared hero depends on.
    /// </summary>
    [Collection("game")]
    public class HeroDetailTests
    {
        /// <summary>
        /// The fixture xUnit passes in. It holds the game session and runs UI commands.
        /// </summary>
        private readonly GameFixture _game;

        public HeroDetailTests(GameFixture game)
        {
            _game = game;
        }

        /// <summary>
        /// Opens CastleWindow directly so that btn_heroDetail is present whatever window was open
        /// before. It then runs 0.1 s of frames so the detail window is built before the caller's
        /// next command.
        /// </summary>
        private void OpenHeroDetail()
        {
            MMUIManager.Instance.OpenWindow("CastleWindow");
            _game.Command("click btn_heroDetail");
            _game.Session.RunFrames(0.1f);
        }

        [Fact]
        public void AGeniusIsUnlockedFromItsFragmentsRaisedAndPutIntoASlot()
        {
            // The other tests share the hero: it starts without genius 2 and its fragments.
            HeroInfo hero = User.Me.CurHero;
            // Removes genius 2, its fragments and whatever sits in slot 1, so the test starts from
            // a known state.
            hero.GeniusList.RemoveAll(g => g.Id == 2);
            hero.GeniusFragList[2] = 0;
            hero.GeniusSlotInfo.Remove(1);
            MMUIManager.Instance.OpenWindow("CastleWindow");
            _game.Command("click btn_genius");
            // Genius 2 needs 20 fragments and the hero has none.
            Assert.Contains("detail  \"0/20\"", _game.Command("show genius_2"));
            _game.Command("click genius_2/btn_detail");
            _game.Command("click btn_generate");
            // Too few fragments: nothing is raised, and the popup says how many it has.
            Assert.Contains("\"0/20\"", _game.Command("show ShortPopUpWindow"));
            _game.Command("click GeniusGeneratePopup/btn_close");

            // Unlocking takes the 20 fragments of its table, as each next level does.
            hero.AddGeniusFrag(2, 45);
            _game.Session.RunFrames(0.1f);
            _game.Command("click genius_2/btn_detail");
            // Single fails the test unless exactly one genius 2 now exists.
            GeniusInfo frost = hero.GeniusList.Single(g => g.Id == 2);
            Assert.Equal(1, frost.CurLevel);
            Assert.Equal(25, hero.GeniusFragList[2]);
            _game.Command("click genius_2/btn_detail");
            _game.Command("click btn_generate");
            Assert.Equal(2, frost.CurLevel);
            Assert.Equal(5, hero.GeniusFragList[2]);
            _game.Command("click GeniusGeneratePopup/btn_close");

            _game.Command("click slot1");
            _game.Command("click choose_2");
            // Assert.Same checks that the slot holds the same GeniusInfo object as the list, not
            // an equal one.
            Assert.Same(frost, hero.GeniusSlotInfo[1]);
            Assert.Contains("label_name  \"Frost\"", _game.Command("show slot1"));
            _game.Command("click slot1");
            string detail = _game.Command("show GeniusDetailPopup");
            Assert.Contains("label_source  \"Source_Guild\"", detail);
            Assert.Contains("detail  \"5/20\"", detail);
            _game.Command("click GeniusDetailPopup/btn_close");
        }

        [Fact]
        public void ASkillIsChosenForASlotAndRaisedWithHonour()
        {
            // The other tests share the hero: its first slot starts empty and ends so.
            User.Me.CurHero.SkillSlotInfo.Remove(1);
            OpenHeroDetail();
            // No skill changes while the stage fight is at its boss.
            StageStateManager.Instance.CurStageState = EStageState.ChallengeBoss;
            _game.Command("click skill1/unlocked/empty/btn_selectSkill");
            Assert.Contains("LOCAL_TEXT_CS_655", _game.Command("show ShortPopUpWindow"));
            // Set back to Normal so the same click now opens the skill choice.
            StageStateManager.Instance.CurStageState = EStageState.Normal;
            _game.Command("click skill1/unlocked/empty/btn_selectSkill");
            _game.Command("click SkillItem1/btn_choose");
            Assert.DoesNotContain("Whirlwind", _game.Command("show ChooseSkillPopup"));
            _game.Command("click ChooseSkillPopup/btn_close");
            // The chosen skill appears in slot 1 at level 1.
            Assert.Contains("label_sTitle  \"Whirlwind  Lv1\"", _game.Command("show HeroDetailWindow/skill1"));
            // Slotted just before the FightWindow opens, the skill casts at once (its 5 s cool-down runs).
            MMUIManager.Instance.OpenWindow("CastleWindow");
            // Opening the map and going back leads to the FightWindow, where the slotted skill's
            // button is clicked.
            _game.Command("click btn_map");
            _game.Command("click BigMapWindow/btn_back");
            _game.Command("click FightWindow/btn_skill1");
            // "[45]\.\d" accepts 5.x or 4.x, allowing for frames that run after the cast, whose
            // cool-down is 5 s.
            Assert.Matches("skillCD  \"[45]\\.\\d\"", _game.Command("show FightWindow/btn_skill1"));
            OpenHeroDetail();

            // With 5 honour the upgrade is refused.
            User.Me.CurHero.CurrentHonour = 5;
            _game.Command("click skill1/unlocked/equiped/btn_upgrade");
            Assert.Contains("LOCAL_CS_TEXT_OLD_52", _game.Command("show ShortPopUpWindow"));
            // Worked through: 15 honour minus the level-2 cost leaves 5, so the cost is 10.
            User.Me.CurHero.CurrentHonour = 15;
            _game.Command("click skill1/unlocked/equiped/btn_upgrade");
            Assert.Contains("label_sTitle  \"Whirlwind  Lv2\"", _game.Command("show HeroDetailWindow/skill1"));
            Assert.Equal(5, User.Me.CurHero.CurrentHonour);
            Assert.Contains("label_honour  \"5\"", _game.Command("show HeroDetailWindow/label_honour"));
            // Empties the slot again for the other tests.
            User.Me.CurHero.SkillSlotInfo.Remove(1);
        }

        [Fact]
        public void AnArtifactTierIsActivatedOnceEnoughPositionsAreRefined()
        {
            OpenHeroDetail();
            _game.Command("click btn_artifact");
            _game.Command("click btn_activate");
            // Activating with no positions refined leaves tier 1 locked.
            Assert.Contains("lock", _game.Command("show attriBonus1"));
            // Refining the first two positions to level 1 is enough for tier 1 but not for tier 2,
            // as the next two asserts check.
            foreach (RefineInfo refine in User.Me.CurHero.PosRefineData.Values.Take(2))
            {
                refine.CurLevel = 1;
            }
            _game.Command("click btn_activate");
            Assert.Contains("activeState  sprite:shenqi_3_1", _game.Command("show attriBonus1"));
            Assert.DoesNotContain("activeState", _game.Command("show attriBonus2"));
            _game.Command("click btn_back");
        }

        [Fact]
        public void ATotemLevelsUpWithItsMaterialOnly()
        {
            OpenHeroDetail();
            _game.Command("click totem_16");
            _game.Command("click TotemPopup/btn_upgrade");
            // With none of the material, the first upgrade is refused.
            Assert.Contains("LOCAL_TEXT_CS_492", _game.Command("show ShortPopUpWindow"));
            ItemInfo rune = ItemManager.Instance.AllItemDic[50];
            // Worked through: 3 of item 50 added, the upgrade spends 2, and 1 remains.
            User.Me.CurHero.AddNewItem(rune, 3, RewardSourceType.Other);
            _game.Command("click TotemPopup/btn_upgrade");
            Assert.Equal(2, TotemManager.Instance.TotemList[0].CurLevel);
            Assert.Equal(1, User.Me.CurHero.ItemInfoList[rune]);
            Assert.Contains("label_bonus  \"40\"", _game.Command("show TotemPopup/curBonus"));
            // The hero's totem list, redrawn as the material is spent, shows the new level.
            Assert.Contains("label_name  \"Totem of life  Lv.2\"", _game.Command("show HeroDetailWindow/totemList"));
            _game.Command("click TotemPopup/btn_close");
        }

        [Fact]
        public void TheHerosPowerIsCountedFromItsRoleAndRisesWithAWornPiece()
        {
            HeroInfo hero = User.Me.CurHero;
            OpenHeroDetail();
            // The power is truncated to an int, the same value the label prints.
            int power = (int)hero.TotalPower;
            Assert.True(power > 0);
            Assert.Contains("label_power  \"" + power + "\"", _game.Command("show HeroDetailWindow/label_power"));

            // An iron sword where no weapon is worn: 20 physical attack, at 2 points each.
            EquipInfo sword = EquipManager.Instance.GetBaseEquipList(HeroType.Knight).Find(e => e.ID == 101).GetCopy();
            hero.BagEquipList.Add(sword);
            hero.WearEquip(sword);
            OpenHeroDetail();
            // Worked through: 20 physical attack at 2 points each adds 40 to the power read
            // before.
            Assert.Contains("label_power  \"" + (power + 40) + "\"", _game.Command("show HeroDetailWindow/label_power"));
            // The other tests share the hero.
            hero.GetOffEquip(EquipPos.Weapon);
            hero.BagEquipList.Remove(sword);
        }

        [Fact]
        public void AFashionIsWornAndShownOnTheHero()
        {
            // Gives the hero a copy of fashion 1 so that it is listed in the detail window.
            User.Me.CurHero.GainFashion(FashionManager.Instance.GetFashionById(1).GetCopy());
            OpenHeroDetail();
            _game.Command("click fashion_1/btn_loadOrUnload");
            _game.Session.RunFrames(0.1f);
            // Fashion 1 is worn in the helmet position.
            Assert.Equal(1, User.Me.CurHero.BodyFashionList[FashionPos.Helmet].FasionId);
            Assert.Contains("label  \"LOCAL_CS_TEXT_OLD_36\"", _game.Command("show fashion_1/btn_loadOrUnload"));
            _game.Command("click fashion_1/fIcon");
            Assert.Contains("fashionName  \"Iron helm\"", _game.Command("show FashionShowPopup"));
            // Finds the Knight model inside the open FashionShowPopup, so the worn helmet is
            // checked on the model itself and not only in the name label.
            IxdeZo.Fashion.FashionCpt model = MMUIHelper.FindDeepChild<IxdeZo.Fashion.FashionCpt>(
                MMUIManager.Instance.AllUIWindowInfo["FashionShowPopup"].Window.gameObject, "Knight");
            Assert.Equal(1, model.CurFashion.helmetID);
            _game.Command("click FashionShowPopup/btn_close");
        }

        [Fact]
        public void TheHeroIsRenamedOnceTheNameChecksPass()
        {
            OpenHeroDetail();
            // Three attempts: first with no name typed, then with a 17-letter name, then with
            // "Tor". Only the last one renames the hero.
            _game.Command("click btn_changeName");
            _game.Command("click btn_go");
            Assert.Contains("LOCAL_TEXT_CS_439", _game.Command("show ShortPopUpWindow"));
            _game.Command("type name_input Aldrenthegreatest");
            _game.Command("click btn_go");
            Assert.Contains("LOCAL_TEXT_CS_442", _game.Command("show ShortPopUpWindow"));
            int diamond = User.Me.CurHero.Diamond;
            _game.Command("type name_input Tor");
            _game.Command("click btn_go");
            // Half a second of frames lets the rename finish before its effects are read.
            _game.Session.RunFrames(0.5f);
            Assert.Equal("Tor", User.Me.CurHero.UserHeroName);
            // A rename costs 100 diamonds.
            Assert.Equal(diamond - 100, User.Me.CurHero.Diamond);
            Assert.Contains("label_name  \"Tor\"", _game.Command("show HeroDetailWindow/label_name"));
            _game.Command("click ChangeNamePopup/btn_close");
            // The other tests share the hero.
            User.Me.CurHero.UserHeroName = "Aldren";
            User.Me.CurHero.Diamond = diamond;
        }
    
        [Fact]
        public void AnUpgradeWaitsForItsTasksAndTheServerThenShowsWhatTheNextBrings()
        {
            OpenHeroDetail();
            _game.Command("click HeroDetailWindow/btn_upgrade");
            // Refused while the upgrade's tasks are unfinished.
            Assert.Contains("LOCAL_CS_TEXT_OLD_96", _game.Command("show ShortPopUpWindow"));
            // Finishes every current upgrade task directly instead of playing them.
            UpgradeManager.Instance.CurrentUpgradeTaskList.ForEach(t => t.FinishTask());
            _game.Command("click HeroDetailWindow/btn_upgrade");
            _game.Session.RunFrames(0.5f);
            string popup = _game.Command("show UpgradePopup");
            Assert.Contains("label_nickName  \"Shield Bearer\"", popup);
            Assert.Contains("Knight_Label_2", popup);
            Assert.Contains("label_skillName  \"Whirlwind\"", popup);
            _game.Command("click UpgradePopup/btn_close");
            // Puts the upgrade level back at 0 for the other tests.
            UpgradeManager.Instance.currentLevel = 0;
        }
    }

    /// <summary>The task window, the rebirth and its gift, and the artifact tier, each in a Player of its own with the default world.</summary>
    public class HeroDetailPlayerTests
    {
        /// <summary>
        /// Enters the game with the first hero slot and waits for the hub.
        /// </summary>
        private const string EnterHub = "wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\n";

        [Fact]
        public void TheTaskWindowReceivesCompletedTasksAndTheUpgradesTasksSoTheUpgradeGoesThrough()
        {
            // The wait of 8 s lets the stage run started from tips1 clear its first stage. Rewards
            // are then taken from the daily, chest, achievement and upgrade lists before the
            // upgrade is clicked.
            var run = PlayerRun.Start(EnterHub + "click btn_heroDetail\nclick btn_honourTips\nclick tips1/btn_go\nwait 8\n" +
                "click dailyList/task_1/btn_get\nshow chestList\nclick chestList/task_1/btn_get\nwait 0.5\n" +
                "click achievementList/task_1/btn_get\nclick upgradeList/task_1/btn_get\nshow EDTaskPopup\nclick EDTaskPopup/btn_close\n" +
                "click HeroDetailWindow/btn_upgrade\nwait 0.5\nshow UpgradePopup\nquit\n");

            // The hub's first stage clear completes the daily task, whose liveness completes the chest.
            Assert.Contains("chestList\n  task_1\n    label_name  \"Liveness chest\"\n    label_process  \"20/20\"\n    btn_get", run.Screen);
            // The chest's VIP value goes to the server first; its reply receives the chest.
            Assert.Contains("[server] recv vipValue {\"HeroUUID\":\"hero-aldren\",\"vipValue\":10}", run.Log);
            // Cuts from the last EDTaskPopup dump to the UpgradePopup dump after it, so only the
            // final task dump is checked.
            int start = run.Screen.LastIndexOf("EDTaskPopup");
            string tasks = run.Screen.Substring(start, run.Screen.IndexOf("UpgradePopup", start) - start);
            // All four rewards taken show the received sprite, and no take button is left.
            Assert.Equal(4, Regex.Matches(tasks, "received  sprite:received").Count);
            Assert.DoesNotContain("btn_get", tasks);
            // Its tasks received, the upgrade goes to the server, whose answer shows what it brought.
            Assert.Contains("[server] recv upgradeHero", run.Log);
            Assert.Contains("label_nickName  \"Shield Bearer\"", run.Screen);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void TheRebirthAtLevel20LogsOutAndItsGiftFollowsAtTheNextEntry()
        {
            // The first clear raises Aldren to 20; the upgrade's task (level 10), the upgrade, then the rebirth's (level 20).
            const string tasks = "click btn_honourTips\nclick tips1/btn_go\nclick upgradeList/task_{0}/btn_get\nclick EDTaskPopup/btn_close\nclick HeroDetailWindow/btn_upgrade\n";
            const string announce = "click btn_settings\nclick btn_announce\nclick btn_confirm\nclick SettingPopup/btn_close\n";
            // The gift waits behind the popups open or queued before it (the stage chests, which close by themselves).
            string popups = string.Concat(Enumerable.Repeat("wait 2\nclick GeniusChestPopup/clickArea\nclick CommonRewardPopup/btn_close\n" +
                "click EDActivityPopup/btn_close\nshow RebornPopup\nclick RebornPopup/btn_get\n", 14));
            // After the second upgrade, btn_yes on the NormalMessagePopup leads to the login
            // window. The hero then enters again and confirms the announcement before the popup
            // rounds start.
            var run = PlayerRun.Start(EnterHub + "click btn_heroDetail\nwait 9\n" + string.Format(tasks, 1) + "wait 0.5\nclick UpgradePopup/btn_close\n" +
                string.Format(tasks, 2) + "show NormalMessagePopup\nclick btn_yes\nwait 1\nshow LoginWindow\nclick btn_start\nwait 1\nclick hero_0\nwait 1\n" +
                announce + popups + "click btn_genius\nshow genius_7\nshow NormalTextPopup\nquit\n");

            // The rebirth draws a quality-3 genius of the knight's type (magic: Storm), sent with the new upgrade level.
            Assert.Contains("label_content  \"LOCAL_TEXT_CS_381\"", run.Screen);
            // The upgrade data is a JSON string inside the logged request, hence the escaped
            // quotes. The reward is 30 fragments of genius 7 at level 2.
            Assert.Contains("\\\"currentLevel\\\":2,\\\"OnReborn\\\":true,\\\"cSData\\\":{\\\"RewardType\\\":\\\"GeniusFrag\\\",\\\"RewardId\\\":7,\\\"Value\\\":30}",
                run.Log.Substring(run.Log.IndexOf("recv revivalHeroNew")));
            // Its answer logs the hero out; the server's logout stops the countdown to the quit popup.
            Assert.Contains("LoginWindow\n  label_district", run.Screen);
            Assert.EndsWith("no such object: NormalTextPopup\n", run.Screen);
            // The next entry's hero data gives the rebirth back; the gift is given once, and the cached saves flow again.
            Assert.Contains("RebornPopup\n  reward  sprite:7\n    label_name  \"x30\"", run.Screen);
            Assert.Contains("label_gTitle  \"Storm\"\n  owned\n    exp\n      curExp  sprite:tianfutujian_tiao_3\n      detail  \"30/30\"", run.Screen);
            // LastIndexOf keeps only the log from the second hero selection onward.
            string entry = run.Log.Substring(run.Log.LastIndexOf("recv selectHero"));
            // On the second entry the data is sent with OnReborn false, after the gift has been
            // given.
            Assert.Contains("recv upgradeData {\"myUUID\":\"hero-aldren\",\"UpgradeData\":\"{\\\"currentLevel\\\":2,\\\"OnReborn\\\":false", entry);
            Assert.Contains("Send Cache Event", entry);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void ANewKnightsFirstStageChestsGiveTwoPositionsWhoseRefinesActivateAnArtifactTier()
        {
            // Creates a new hero named Zed. The 25 s wait lets it clear its first stages. It then
            // refines the first two listed pieces from the melt window and activates the artifact
            // tier.
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick btn_createHero\ntype inputNickName Zed\n" +
                "click CreateHeroWindow/btn_createHero\nwait 25\nclick btn_weapon\nclick btn_melt\n" +
                "click EquipItem(Clone)#1\nclick EquipDetailPopup/btn_refine\nclick RefinePopup/normalRefine/btn_refine\n" +
                "click EquipItem(Clone)#2\nclick EquipDetailPopup/btn_refine\nclick RefinePopup/normalRefine/btn_refine\n" +
                "click RefinePopup/btn_close\nclick EquipDetailPopup/btn_close\nclick MeltWindow/bottomButton/btn_back\n" +
                "click btn_heroDetail\nclick btn_artifact\nclick btn_activate\nshow ArtifactWindow\nquit\n");

            // Stages 1 and 2 give an armour and an off-hand piece (stage 3 a weapon); the new hero's gold
            // refines the positions of the first two listed.
            Assert.Equal(2, Regex.Matches(run.Screen, "label_\\w+  \"\\+1\"").Count);
            // The lazy "(.*\n)*?" keeps the active sprite between attriBonus1 and attriBonus2, so
            // only tier 1 is active.
            Assert.Matches("attriBonus1\n(.*\n)*? +activeState  sprite:shenqi_3_1\n +attriBonus2", run.Screen);
        }
    }
}
