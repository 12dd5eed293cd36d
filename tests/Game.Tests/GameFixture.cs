using System;
using System.IO;
using Player;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// One game, started in this process the way the Player starts it and entered with the
    /// world's first hero, for the tests that call into the running game. The game's log and the
    /// server's log are kept in Log.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        private readonly StringWriter _log = new StringWriter();
        private readonly TextWriter _syncLog;
        private readonly StringWriter _screen = new StringWriter();

        public readonly Session Session;

        public GameFixture()
        {
            _syncLog = TextWriter.Synchronized(_log);
            Console.SetError(_syncLog);
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", PlayerRun.NewDataDir());
            Session = Session.Start(Path.Combine(AppContext.BaseDirectory, "worlds", "link.json"), _screen);
            Session.RunFrames(1f);
            Command("click btn_start");
            Session.RunFrames(1f);
            Command("click hero_0");
            Session.RunFrames(1f);
        }

        public string Log
        {
            get { lock (_syncLog) return _log.ToString(); }
        }

        /// <summary>What the player's command prints.</summary>
        public string Command(string line)
        {
            _screen.GetStringBuilder().Clear();
            Session.Execute(line);
            return _screen.ToString();
        }

        public void Dispose()
        {
            Session.Dispose();
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
