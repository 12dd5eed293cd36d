using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheStartLoadsTheDataOpensTheLoadingPopupAndJoinsTheServer()
        {
            var run = PlayerRun.Start("show\nwait 1.5\nshow\nclick btn_start\nwait 3.5\nquit\n");

            Assert.Equal(0, run.ExitCode);
            // The localization tables are empty, so the first tip shows its key.
            Assert.Contains("label_hint  \"LOCAL_CS_TEXT_JG_15\"", run.Screen);
            // The district list comes from the server that the setting names.
            Assert.Contains("[server] http GET /district/district-list", run.Log);
            Assert.Contains("label_district  \"Stand-in district\"", run.Screen);
            Assert.DoesNotContain("exception", run.Log);
            // Once connected, the server's ping is answered.
            Assert.Contains("[server] recv heartBeat {\"type\":\"pong\"}", run.Log);
        }
    }
}
