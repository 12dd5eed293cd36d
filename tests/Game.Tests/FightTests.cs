using System.IO;
using Xunit;

namespace Game.Tests
{
    public class FightTests
    {
        [Fact]
        public void AfterEnteringANewHeroKillsTenMonstersBeatsTheBossAndMovesOn()
        {
            var world = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "worlds", "new-account.json"));
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\ntype inputNickName Zed\nclick CreateHeroWindow/btn_createHero\nwait 8\nquit\n", world);

            Assert.Equal(0, run.ExitCode);
            // Ten kills start the boss of stage 1; the win clears the stage and pays its chest,
            // whose first piece is the stage's fixed equipment (from the class's equipment table).
            Assert.Contains("IdPlay OnPassStage: 1", run.Log);
            Assert.Contains("DataAnalysis OnLevelCompleted: 1", run.Log);
            Assert.Contains("IxviVex LogStage: Normal, [{\"RewardType\":\"Equip\"", run.Log);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void AStageClearShowsItsRewardsInCommonRewardPopupWhichItsCloseButtonCloses()
        {
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 8\nshow CommonRewardPopup\n" +
                "click CommonRewardPopup/btn_close\nshow CommonRewardPopup\nquit\n");

            Assert.Equal(0, run.ExitCode);
            // Aldren's first clear (stage 25) pays its chest: 50 gold, two of item 2 and 500 gold.
            var shown = run.Screen.Split("no such object: CommonRewardPopup");
            Assert.Equal(2, shown.Length);
            Assert.StartsWith("CommonRewardPopup\n  rewardPanel\n", shown[0]);
            Assert.Contains("sprite:dj_jb\n      label_name  \"x50\"", shown[0]);
            Assert.Contains("sprite:2\n      label_name  \"x2\"", shown[0]);
            Assert.Contains("label_name  \"x500\"", shown[0]);
            Assert.DoesNotContain("No window CommonRewardPopup", run.Log);
            Assert.DoesNotContain("exception", run.Log);
        }
    }
}
