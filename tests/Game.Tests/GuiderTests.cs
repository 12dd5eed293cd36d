using Xunit;

namespace Game.Tests
{
    public class GuiderTests
    {
        private const string EnterHub = "wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 2.5\n";

        [Fact]
        public void TheHubsSoftGuideRunsItsTwoStepsOnceForTheHero()
        {
            var dataDir = PlayerRun.NewDataDir();
            var run = PlayerRun.Start(EnterHub + "show GuiderPanel\nclick btn_store\nwait 2\nshow GuiderPanel\nclick btn_back\nwait 0.5\nshow GuiderPanel\nquit\n", null, dataDir);

            // Each step shows its prefab on the guider panel; a click on its button ends it and starts the next.
            Assert.Contains("storeTip(Clone)\n    arrow  sprite:guide_arrow", run.Screen);
            Assert.Contains("backTip(Clone)", run.Screen);
            Assert.Contains("no such object: GuiderPanel", run.Screen);
            Assert.DoesNotContain("exception", run.Log);

            // Finished, it does not run again for this hero.
            var again = PlayerRun.Start(EnterHub + "show GuiderPanel\nquit\n", null, dataDir);
            Assert.Contains("no such object: GuiderPanel", again.Screen);
        }
    }
}
