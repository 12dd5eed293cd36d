using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheStartLoadsTheDataOpensTheLoadingPopupAndJoinsTheServer()
        {
            var run = PlayerRun.Start("wait 4\nshow\nquit\n");

            Assert.Equal(0, run.ExitCode);
            // The localization tables are empty, so the first tip shows its key.
            Assert.Contains("LoadingPopup", run.Screen);
            Assert.Contains("label_progress  \"100%\"", run.Screen);
            Assert.Contains("label_hint  \"LOCAL_CS_TEXT_JG_15\"", run.Screen);
            Assert.DoesNotContain("exception", run.Log);
            // The server's ping is answered.
            Assert.Contains("[server] recv heartBeat {\"type\":\"pong\"}", run.Log);
        }
    }
}
