/*
 * Tests the game's activities, sign-in, reward tips and ranks. ActivityTests run in the shared
 * "game" fixture: they drive windows with fixture commands, or put an ActivityInfo straight into
 * EDActivityManager, then read the dumped screen, the log or the managers. They close windows and
 * take out added activity data afterwards, since the fixture's state carries over.
 * ActivityPlayerTests start a PlayerRun of their own from a script of wait, click and show lines
 * ending in quit, sometimes with an edited world or a kept data folder, and match text in its
 * Screen and Log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using FensaVel.UI;
using IxdeZo;
using IxdeZo.Data;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class ActivityTests
    {
        private readonly GameFixture _game;

        public ActivityTests(GameFixture game)
        {
            _game = game;
        }

        [Fact]
        public void SigningInTakesTodaysPrizeOnceADay()
        {
            int honour = User.Me.CurHero.CurrentHonour;
            MMUIManager.Instance.OpenWindow("CastleWindow");
            _game.Command("click btn_signIn");
            Assert.Contains("progressText  \"0/3\"", _game.Command("show SignUpWindow"));

            _game.Command("click SignUpWindow/SignUpButton");
            // The game runs on before the progress and honour are read; the log line asserted
            // below shows that the sign-in reached the server.
            _game.Session.RunFrames(0.2f);

            Assert.Contains("progressText  \"1/3\"", _game.Command("show SignUpWindow"));
            Assert.Equal(honour + 20, User.Me.CurHero.CurrentHonour);
            Assert.Contains("recv signUpData", _game.Log);

            // A second tap on the same day must be refused: afterwards the honour stays at +20 and
            // the count at 1/3.
            _game.Command("click SignUpWindow/SignUpButton");

            Assert.Contains("label_message  \"You have already signed in today.\"", _game.Command("show ShortPopUpWindow"));
            Assert.Equal(honour + 20, User.Me.CurHero.CurrentHonour);
            Assert.Contains("progressText  \"1/3\"", _game.Command("show SignUpWindow"));
            MMUIManager.Instance.CloseWindow("ShortPopUpWindow");

            // The total sign-ins' chest shows what it holds; a tap closes the hint.
            _game.Command("click SignUpWindow/ChestIcon");
            Assert.Contains("RewardItem(Clone)  sprite:dj_zs", _game.Command("show ChestHintPopup"));
            _game.Command("click ChestHintPopup/bg");
            Assert.False(MMUIManager.Instance.IsWindowOpen("ChestHintPopup"));
            MMUIManager.Instance.CloseWindow("SignUpWindow");
        }

        [Fact]
        public void ThePowerRankBarCountsAClaimedChestsStep()
        {
            // An end one day ahead keeps the activity running while its page is drawn; steps 2 and
            // 3 are still open.
            var activity = new ActivityInfo { Model = ActivityModel.战力排行, EndDate = ServerManager.Instance.CurrentServerTime.AddDays(1) };
            activity.DetailDic[1] = new ActivityDetailInfo { Model = activity.Model, DetailId = 1, Status = ActivityDetailStatus.FINISHED };
            activity.DetailDic[2] = new ActivityDetailInfo { Model = activity.Model, DetailId = 2, Status = ActivityDetailStatus.NOT_COMPLETE };
            activity.DetailDic[3] = new ActivityDetailInfo { Model = activity.Model, DetailId = 3, Status = ActivityDetailStatus.NOT_COMPLETE };
            EDActivityManager.Instance.AllActivityDic[activity.Model] = activity;
            EDActivityManager.Instance.OpenActivityModels.Add(activity.Model);
            MMUIManager.Instance.OpenWindow("CastleWindow");
            _game.Command("click btn_activity");
            _game.Command("click btn_ActivityPowerRankPage");
            var page = MMUIHelper.FindDeepChild(MMUIManager.Instance.AllUIWindowInfo["EDActivityPopup"].Window.gameObject, "ActivityPowerRankPage").gameObject;

            Assert.Equal(0.2f, MMUIHelper.FindDeepChild<UISprite>(page, "fullFillSprite").fillAmount);
            // The model leaves both collections again, because EDActivityManager's state is shared
            // with the rest of the "game" collection.
            MMUIManager.Instance.CloseWindow("EDActivityPopup");
            EDActivityManager.Instance.OpenActivityModels.Remove(activity.Model);
            EDActivityManager.Instance.AllActivityDic.Remove(activity.Model);
        }

        [Fact]
        public void AnActivityStepsRewardIsAskedOnlyWhileItIsDueAndTheActivityRuns()
        {
            // An end one second before the server's current time makes the activity count as
            // ended, which CheckActivityModel confirms below.
            var activity = new ActivityInfo { Model = ActivityModel.累计登陆, EndDate = ServerManager.Instance.CurrentServerTime.AddSeconds(-1) };
            var taken = new ActivityDetailInfo { Model = activity.Model, DetailId = 1, Status = ActivityDetailStatus.FINISHED };
            var due = new ActivityDetailInfo { Model = activity.Model, DetailId = 2, Status = ActivityDetailStatus.COMPLETE_BUT_NOT_RECEIVED };
            activity.DetailDic[1] = taken;
            activity.DetailDic[2] = due;
            EDActivityManager.Instance.AllActivityDic[activity.Model] = activity;
            EDActivityManager.Instance.OpenActivityModels.Add(activity.Model);

            // Neither call may reach the server. The first step is already FINISHED, and the due
            // step belongs to an ended activity, so the ended message is expected in the popup
            // instead.
            EDActivityManager.Instance.TryGetReward(taken);
            EDActivityManager.Instance.TryGetReward(due);

            Assert.Contains("label_message  \"This activity has ended.\"", _game.Command("show ShortPopUpWindow"));
            Assert.False(EDActivityManager.Instance.CheckActivityModel(activity.Model));
            Assert.DoesNotContain("recv getActivityReward", _game.Log);
            MMUIManager.Instance.CloseWindow("ShortPopUpWindow");
            EDActivityManager.Instance.AllActivityDic.Remove(activity.Model);
        }

        [Fact]
        public void ARewardsTipsShowItsNameDescriptionAndIconAndATapClosesThem()
        {
            MMUIManager.Instance.OpenWindow("CastleWindow");
            _game.Command("click CastleWindow/btn_map");
            _game.Command("click MapItem1/stage1");
            _game.Command("click StagePopup/metalIcon");

            var tips = _game.Command("show EDCommonTipsPopup");
            // The regex needs the rewarditem line followed by an indented
            // ActivityRewardItem(Clone) child with sprite 2. The parentheses are escaped because
            // the regex would otherwise read them as a group.
            Assert.Matches("rewarditem\n +ActivityRewardItem\\(Clone\\)  sprite:2\n", tips);
            Assert.Contains("label_name  \"Metal\"", tips);
            Assert.Contains("label_describe  \"Ranks up the worn pieces.\"", tips);
            _game.Command("click EDCommonTipsPopup/bg");
            Assert.False(MMUIManager.Instance.IsWindowOpen("EDCommonTipsPopup"));
            MMUIManager.Instance.CloseWindow("StagePopup");
        }

        [Fact]
        public void AnActivitysStepsListDueRewardsFirstThenOpenStepsThenTakenOnes()
        {
            var steps = new List<ActivityDetailInfo>
            {
                new ActivityDetailInfo { DetailId = 1, Status = ActivityDetailStatus.FINISHED },
                new ActivityDetailInfo { DetailId = 2, Status = ActivityDetailStatus.NOT_COMPLETE },
                new ActivityDetailInfo { DetailId = 4, Status = ActivityDetailStatus.COMPLETE_BUT_NOT_RECEIVED },
                new ActivityDetailInfo { DetailId = 3, Status = ActivityDetailStatus.COMPLETE_BUT_NOT_RECEIVED },
            };

            // Expected order: the due steps first, 3 before 4 although 4 comes first in the list,
            // then the open step 2, then the taken step 1.
            steps.Sort(new ActivityDetailComparer<ActivityDetailInfo>());

            Assert.Equal(new[] { 3, 4, 2, 1 }, steps.ConvertAll(t => t.DetailId));
        }
    }

    /// <summary>The jobs that the default world sets up, each in a Player of its own.</summary>
    public class ActivityPlayerTests
    {
        [Fact]
        public void TheActivitiesShowTheOpenOnesAndGiveARewardThatIsDue()
        {
            // Each script line is one command. Wait lines let the game run, show lines add a dump
            // of that object to run.Screen, and quit ends the run.
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\nclick btn_activity\nwait 0.3\n" +
                "show EDActivityPopup/buttonGrid\nclick SingleActivityItem0/btn_get\nwait 0.5\nshow DailyCostPage\n" +
                "click btn_ActivityPowerRankPage\nwait 0.5\nshow ActivityPowerRankPage/rankScrollView\n" +
                "click btn_PlatePage\nclick PlatePage/btn_go\nwait 2.5\nclick PlatePage/btn_go\nshow ShortPopUpWindow\nquit\n");

            // The separator is the unindented first line of the DailyCostPage dump. So screens[0]
            // holds the buttonGrid dump shown before it, and screens[1] holds that page and
            // everything after.
            var screens = run.Screen.Split("\nDailyCostPage\n");
            Assert.Contains("btn_TotalLoginPage", screens[0]);
            // The total cost activity has ended, so it has no button.
            Assert.DoesNotContain("btn_TotalCostPage", screens[0]);
            // The claim made by SingleActivityItem0's button is checked by its exact request body:
            // the hero's UUID, model 27 and step 1.
            Assert.Contains("[server] recv getActivityReward {\"HeroUUID\":\"hero-aldren\",\"Model\":27,\"DetailId\":1}", run.Log);
            Assert.Matches("label_name  \"Spend 50 diamonds today\"\\s+label_process  \"60/50\"\\s+btn_finish", screens[1]);
            Assert.Contains("label_name  \"Borin\"", run.Screen);
            // The lucky plate has one turn: it is sent to the server, and a second one is refused.
            Assert.Contains("[server] recv turnPlate {\"HeroUUID\":\"hero-aldren\",\"Plate\":\"BossKill\"", run.Log);
            // The second btn_go, after the 2.5 wait, is the refused turn whose message key is
            // asserted here.
            Assert.Contains("label_message  \"LOCAL_TEXT_CS_465\"", run.Screen);
            // No log line may contain the word exception, as a check that the whole script ran
            // without failing.
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void TheRanksShowThePowerBonusAndStageLists()
        {
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\nclick btn_rank\nwait 0.3\n" +
                "show rank_power\nclick EDTotalRankPopup/btn_bonus\nwait 0.3\nshow rank_bonus/enemy_panel\n" +
                "click EDTotalRankPopup/btn_stage\nwait 0.3\nshow rank_stage\nclick rank_stage/enemy_panel/PlayerInfoItem1\nwait 0.5\n" +
                "show CommonHeroInfoPopup\nquit\n");

            // The separator has no leading newline, so it also matches indented enemy_panel lines.
            // screens[1] is the power list, screens[2] the bonus list and screens[3] the stage
            // list, each from its enemy_panel line on.
            var screens = run.Screen.Split("enemy_panel\n");
            // The hero's own row: the highest power it reached, a level-12 knight's role (340 HP at 0.5,
            // 46 attack at 2, 24 armour at 1).
            Assert.Contains("label_power  \"LOCAL_CS_TEXT_OLD_50: 286\"", screens[0]);
            Assert.Matches("PlayerInfoItem0\\s+HeroName  \"Borin Lv20\"", screens[1]);
            Assert.Matches("PlayerInfoItem0\\s+HeroName  \"Kessa Lv11\"", screens[2]);
            Assert.Matches("PlayerInfoItem1\\s+HeroName  \"Kessa Lv11\"", screens[3]);
            Assert.Contains("[server] recv getStageRank", run.Log);
            // A row's player: its simple info is asked for and shown.
            Assert.Contains("[server] recv getSimpleInfo {\"HeroUUID\":\"hero-kessa\",\"IsRankData\":0}", run.Log);
            // The popup shows hero-kessa Lv14, not the row's Kessa Lv11, so its name and level do
            // not come from the rank row.
            Assert.Contains("label_name  \"hero-kessa Lv14\"", run.Screen);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void TheDevelopFundsStepsPayOnlyOnceTheFundIsBoughtAndABoughtPrivilegeGiftIsDone()
        {
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\nclick btn_activity\nwait 0.3\n" +
                "click btn_DevelopFundPage\nclick DevelopFundPage/contentPanel/SingleActivityItem0/btn_get\nwait 0.3\nshow ShortPopUpWindow\n" +
                "click DevelopFundPage/btn_purchase\nwait 0.5\nclick DevelopFundPage/contentPanel/SingleActivityItem0/btn_get\nwait 0.5\nshow DevelopFundPage\n" +
                "click btn_PrivilegeGiftPage\nclick PriGiftItem0/btn_get\nwait 0.5\nshow PrivilegeGiftPage/contentPanel\nquit\n");

            // The step is refused (no message: the game has no key for it) until the fund is bought,
            // then asked for and paid.
            Assert.Contains("no such object: ShortPopUpWindow", run.Screen);
            // If the reward request is missing, IndexOf gives -1 and fund < -1 fails. So the check
            // below also proves that the reward was asked for, and only after the purchase.
            var fund = run.Log.IndexOf("[server] recv purchaseDevelopFund");
            Assert.True(fund >= 0 && fund < run.Log.IndexOf("[server] recv getActivityReward {\"HeroUUID\":\"hero-aldren\",\"Model\":2,\"DetailId\":1}"));
            // Piece 1 is the page dump taken after the purchase and the second claim.
            var page = run.Screen.Split("\nDevelopFundPage\n")[1];
            // 12/10: the level-12 hero has passed the level-10 step, so the row shows its finish
            // button.
            Assert.Matches("label_name  \"Reach level 10\"\\s+label_process  \"12/10\"\\s+btn_finish", page);
            Assert.Contains("label_finishPurchase", page);
            Assert.DoesNotContain("btn_purchase", page);
            // The gift may be bought once: its row shows finish at once.
            Assert.Contains("[server] recv getPrivilegeGift", run.Log);
            // The unindented separator picks the PrivilegeGiftPage/contentPanel dump. The
            // DevelopFundPage dump's contentPanel line is indented and does not match.
            Assert.Matches("label_leftTime  \"LOCAL_TEXT_CS_37\"\\s+btn_finish", run.Screen.Split("\ncontentPanel\n")[1]);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void SevenDaysShowTheDaysTasksAndGiveACompletedOneAndSellTheDaysDiamondPackOnceForItsPrice()
        {
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\nclick btn_sevenDay\nwait 0.3\n" +
                "click SingleSevenDayItem0/btn_get\nwait 0.3\nshow EDSevenDayPopup/contentBg/contentPanel\nclick btn_day2\nshow EDSevenDayPopup/contentBg/contentPanel\n" +
                "click toggle2\nclick SingleSevenDayItem0/btn_buy\nwait 0.3\nshow EDSevenDayPopup/contentBg/contentPanel\n" +
                "click btn_day3\nclick SingleSevenDayItem0/btn_buy\nshow ShortPopUpWindow\nclick EDSevenDayPopup/btn_close\nclick btn_store\nshow StorePage/label_diamond\nquit\n");

            // Pieces 1 to 3 start at the three contentPanel dumps: day 1 after the claim, day 2,
            // and day 2's pack list after the buy, with the rest of the screen after it.
            var screens = run.Screen.Split("contentPanel\n");
            Assert.Matches("label_name  \"Clear stage 30\"\\s+label_process  \"25/30\"\\s+btn_go", screens[1]);
            Assert.Matches("label_name  \"Reach level 10\"\\s+label_process  \"12/10\"\\s+btn_finish", screens[1]);
            Assert.Contains("label_name  \"Reach level 15\"", screens[2]);
            Assert.Contains("[server] recv happySeven", run.Log);
            // Day 2's pack is bought once (its buy gives way to finish) and saved; day 3's costs more than is left.
            Assert.Matches("label_name  \"Day 2 diamond pack\"[^\n]*\n[^\n]*\n\\s+btn_finish", screens[3]);
            Assert.DoesNotContain("btn_buy", screens[3]);
            // The body carries the pack list as a JSON string inside the JSON body, hence the
            // escaped quotes; entry 1 is not received and entry 2 is.
            Assert.Contains("[server] recv purchaseSevenDaily {\"myUUID\":\"hero-aldren\",\"PurchaseSevenDaily\":\"[{\\\"ID\\\":1,\\\"IsReceived\\\":false},{\\\"ID\\\":2,\\\"IsReceived\\\":true}", run.Log);
            Assert.Contains("label_message  \"LOCAL_CS_TEXT_OLD_62\"", run.Screen);
            // 120 diamonds, 10 from day 1's task, 100 for the pack.
            Assert.Contains("label_diamond  \"30\"", run.Screen);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void ASevenDayBonusLeftUnclaimedIsAskedOfTheServerAtTheFirstEntryAfterItsEnd()
        {
            const string enter = "wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\n";
            // Both runs get the same data folder, so what the first run saves on claiming the
            // day-1 task is still there for the second.
            var dataDir = PlayerRun.NewDataDir();
            PlayerRun.Start(enter + "click btn_sevenDay\nwait 0.3\nclick SingleSevenDayItem0/btn_get\nwait 0.3\nquit\n", null, dataDir);
            // Twelve days after the hero's creation, the day-11 end has passed with one task received.
            var world = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "world.json"))
                .Replace("\"createdTime\": \"$NOW_DATE\"", "\"createdTime\": \"" + DateTime.Now.AddDays(-12).ToString("yyyy-MM-dd HH:mm:ss") + "\"");
            var run = PlayerRun.Start(enter + "quit\n", world, dataDir);

            Assert.Contains("[server] recv happySevenReward {\"Id\":6,\"Num\":1,\"HeroUUID\":\"hero-aldren\"}", run.Log);
        }

        [Fact]
        public void APlateSlotOfAnotherRewardTypeStaysEmptyAndTheOtherSlotsShow()
        {
            var world = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "world.json")));
            // The path leads to the plates in the selectHero reply's activity data. Rewards[1] of
            // both the bossKill and the diamond plate gets the reward type GuildGold.
            var plates = world["on"]["selectHero"][0]["data"]["activityData"]["plates"];
            plates["bossKill"]["Rewards"][1]["Reward"]["RewardType"] = "GuildGold";
            plates["diamond"]["Rewards"][1]["Reward"]["RewardType"] = "GuildGold";
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\nclick btn_activity\nwait 0.3\n" +
                "click btn_PlatePage\nshow PlatePage/plate/slot3\nclick btn_DiamondPlatePage\nshow DiamondPlatePage/plate/slot3\nquit\n", world.ToJsonString());

            // Split gives one more piece than there are matches, so Length - 1 counts the x50
            // labels: two matches give three pieces.
            Assert.Equal(2, run.Screen.Split("label_num  \"x50\"").Length - 1);
            Assert.DoesNotContain("exception", run.Log);
        }
    }
}
