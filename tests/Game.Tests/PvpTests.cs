using Xunit;

namespace Game.Tests
{
    public class PvpTests
    {
        [Fact]
        public void FromTheHubADuelIsWonAndTheRecordsAndRanksShow()
        {
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\nclick btn_pvp\nwait 0.5\n"
                + "show PvpWindow\nclick enemy_0/btn_challenge\nwait 6\nshow PvpResultPopup\nclick btn_quit\n"
                + "click btn_castle\nwait 0.5\nclick btn_pvp\nwait 0.5\nshow btn_challengeTimes\n"
                + "click btn_addTimes\nshow NormalPurchasePopup\nclick NormalPurchasePopup/btn_purchase\nwait 0.3\nshow btn_challengeTimes\n"
                + "click btn_record\nwait 0.5\nshow PvpRecordPopup\nclick PvpRecordPopup/btn_close\n"
                + "click PvpWindow/btn_rank\nwait 0.5\nshow enemy_panel\nclick enemy_panel/PvpRankItem0\nwait 0.5\nshow CommonHeroInfoPopup\n"
                + "click PvpWindow/btn_back\nclick btn_activity\nwait 0.3\nclick btn_WeeklyActivityPage\nwait 0.3\nshow WeeklyActivityItem0\nquit\n");

            Assert.Equal(0, run.ExitCode);
            // The opponents of enterPvp, each with its challenge button.
            Assert.Contains("HeroName  \"Tor Lv10\"", run.Screen);
            Assert.Contains("HeroName  \"Vela Lv10\"", run.Screen);
            // The duel runs through the fight; its end goes out with the result and the win shows.
            Assert.Contains("recv endPvp {\"myUUID\":\"hero-aldren\",\"opponentUUID\":\"hero-tor\",\"isWin\":true", run.Log);
            Assert.Contains("title  sprite:5.5_biaoti_2", run.Screen);
            Assert.Contains("label_currentRank  \"140\"", run.Screen);
            // Back at the arena from the hub: one of the day's five tries is spent.
            Assert.Contains("label_time  \"4\"", run.Screen);
            // A try bought for diamonds (NormalPurchasePopup) is added to them.
            int bought = run.Screen.IndexOf("label_price  \"20\"");
            Assert.True(bought > 0);
            Assert.Contains("label_time  \"5\"", run.Screen.Substring(bought));
            Assert.Contains("label_rankChange  \"+5\"", run.Screen);
            Assert.Contains("sprite_honour  sprite:5.5_2_1", run.Screen);
            // The duel counts for the week's duel task.
            Assert.Contains("label_name  \"Fight 5 duels this week\"\n  label_process  \"1/5\"", run.Screen);
            // A rank row's player: its simple info is asked for and shown.
            Assert.Contains("recv getSimpleInfo {\"HeroUUID\":\"hero-tor\",\"IsRankData\":0}", run.Log);
            Assert.Contains("label_name  \"hero-tor Lv14\"", run.Screen);
            Assert.DoesNotContain("Exception", run.Log);
        }
    }
}

namespace Game.Tests
{
    [Collection("game")]
    public class PvpTriesTests
    {
        private readonly GameFixture _game;

        public PvpTriesTests(GameFixture game)
        {
            _game = game;
        }

        [Fact]
        public void WithNoTriesLeftADuelIsRefusedAndNothingIsSent()
        {
            IxdeZo.Data.DailyDataManager.Instance.LeftPvpRushTime = 0;
            IxdeZo.Data.PvpManager.Instance.StartPvp(new IxdeZo.Data.PvpSimpleInfo { HeroUUID = "hero-tor" });
            _game.Session.RunFrames(0.3f);

            Assert.Contains("LOCAL_TEXT_CS_319", _game.Command("show ShortPopUpWindow"));
            Assert.DoesNotContain("recv chooseOpponent", _game.Log);
        }
    }
}
