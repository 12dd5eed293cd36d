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
    }
}
