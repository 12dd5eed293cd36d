using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void ThePlayerStartsTheGameManagerAndEndsAtQuit()
        {
            var run = PlayerRun.Start("wait 1\nshow\nquit\n");

            Assert.Equal(0, run.ExitCode);
            Assert.Contains("GameManager awake", run.Log);
            Assert.Contains("GameManager start", run.Log);
        }
    }
}
