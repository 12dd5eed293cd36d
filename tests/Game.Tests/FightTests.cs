using Xunit;

namespace Game.Tests
{
    public class FightTests
    {
        [Fact]
        public void AfterEnteringTheHeroKillsTenMonstersBeatsTheBossAndMovesOn()
        {
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 8\nquit\n");

            Assert.Equal(0, run.ExitCode);
            // Aldren is at stage 25: ten kills start the boss, the win clears the stage and pays it.
            Assert.Contains("IdPlay OnPassStage: 25", run.Log);
            Assert.Contains("DataAnalysis OnLevelCompleted: 25", run.Log);
            Assert.Contains("IxviVex LogStage: Normal, [{\"RewardType\":\"Gold\"", run.Log);
            Assert.DoesNotContain("exception", run.Log);
        }
    }
}
