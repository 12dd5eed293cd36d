/*
 * Checks the shared game's ServerManager. A sent request stays waiting until its reply reaches the
 * OnServerMessageEvent listeners. A cached save event goes out only on its timer's tick, and then
 * only with its newest payload. A dropped link leads to reconnect and refresh requests for the
 * hero.
 */
using System.Collections.Generic;
using IxdeZo;
using LitJson;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class ServerLinkTests
    {
        private readonly GameFixture _game;

        public ServerLinkTests(GameFixture game)
        {
            _game = game;
        }

        [Fact]
        public void AReplyReachesTheListenersAndEndsTheWait()
        {
            var server = MonoSingleton<ServerManager>.Instance;
            var received = new List<string>();
            ServerManager.OnServerMessageDelegate listener = (eventName, data) => received.Add(eventName + " " + data.ToJson());
            // The listener is removed in finally because the manager outlives the test.
            server.OnServerMessageEvent += listener;
            try
            {
                server.Send("echoTest", new JsonData { ["n"] = 1 }, "echoTest");
                // Right after Send, before any frame has run, the waiting flag and its object are
                // both on.
                Assert.True(server.IsWaiting);
                Assert.True(server.WaitingObj.activeSelf);

                _game.Session.RunFrames(1f);

                Assert.Contains("echoTest {\"ok\":true}", received);
                Assert.False(server.IsWaiting);
                Assert.False(server.WaitingObj.activeSelf);
            }
            finally
            {
                server.OnServerMessageEvent -= listener;
            }
        }

        [Fact]
        public void ACachedSaveEventSendsOnlyItsNewestDataOnItsTimer()
        {
            var server = MonoSingleton<ServerManager>.Instance;
            // A cached event that the shared game's running fight does not save (its hero data does).
            // Its timer runs from the game's start: a first payload finds its tick.
            int start = _game.Log.Length;
            server.Send("saveGameCountData", new JsonData { ["n"] = 0 });
            // Up to 30 steps of 0.1 s, 3 s in all, wait for the first payload to go out on a tick.
            for (var i = 0; i < 30 && !_game.Log.Substring(start).Contains("recv saveGameCountData"); i++)
            {
                _game.Session.RunFrames(0.1f);
            }
            start = _game.Log.Length;
            server.Send("saveGameCountData", new JsonData { ["n"] = 1 });
            server.Send("saveGameCountData", new JsonData { ["n"] = 2 });
            // 0.3 s after the two sends is too soon for the next tick, so nothing new is logged
            // yet.
            _game.Session.RunFrames(0.3f);
            Assert.DoesNotContain("recv saveGameCountData", _game.Log.Substring(start));

            _game.Session.RunFrames(1.2f);

            // After 1.2 s more, the tick has come, and only {"n":2}, the newest data, was sent.
            Assert.Contains("recv saveGameCountData {\"n\":2}", _game.Log.Substring(start));
            Assert.DoesNotContain("recv saveGameCountData {\"n\":1}", _game.Log.Substring(start));
        }

        [Fact]
        public void ALostConnectionIsOpenedAgainAndTheHeroRebound()
        {
            var server = MonoSingleton<ServerManager>.Instance;
            server.Send("dropMe", new JsonData { ["n"] = 1 });

            // Without the server's pings for eight seconds, the game reconnects.
            for (var i = 0; i < 40 && !_game.Log.Contains("recv refresh"); i++)
            {
                // Up to 40 steps of 0.5 s give 20 s, well past the eight seconds; the loop stops
                // once refresh is logged.
                _game.Session.RunFrames(0.5f);
            }

            Assert.Contains("[server] recv reConnect {\"myUUID\":\"hero-aldren\"", _game.Log);
            Assert.Contains("[server] recv refresh {\"myUUID\":\"hero-aldren\"", _game.Log);
            // One more half second lets the reconnect finish before its flags are checked.
            _game.Session.RunFrames(0.5f);
            Assert.False(server.IsReconnecting);
            Assert.False(server.WaitingObj.activeSelf);
        }
    }
}
