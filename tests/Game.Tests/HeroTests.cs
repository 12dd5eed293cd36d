/*
 * Runs whole player sessions end to end. Each test gives PlayerRun.Start a newline-separated
 * script of wait, click, show, type and quit commands, sometimes with a world JSON string read
 * from the test output folder. It then searches the run's Screen dump and Log for expected text.
 * The tests cover creating a hero on a new account, selecting an existing hero, the hub's
 * refreshing time label and map badge, and an offline-reward switch that differs between two
 * entries in one run. Several checks split Screen on a widget name, so each show of that widget
 * adds one segment after the text before it.
 */
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
    public class HeroTests
    {
        [Fact]
        public void ANewAccountCreatesAHeroAndEntersTheHub()
        {
            // The worlds/new-account.json file beside the test binaries gives an account with no
            // hero, so the start button leads to CreateHeroWindow instead of the select list.
            var world = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "worlds", "new-account.json"));

            // The first create click comes before any name is typed, which brings the
            // ShortPopUpWindow with the empty-name message. Only the second click, after typing
            // Zed, may send createHero, together with the Archer class chosen earlier.
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nshow CreateHeroWindow/inputNickName\n" +
                "click btn_Archer\nclick CreateHeroWindow/btn_createHero\nshow ShortPopUpWindow\n" +
                "type inputNickName Zed\nclick CreateHeroWindow/btn_createHero\nwait 1\nshow CastleWindow\nquit\n", world);

            Assert.Equal(0, run.ExitCode);
            // The empty name gets its message; the typed one goes to the server with the class.
            Assert.Contains("label_message  \"LOCAL_TEXT_CS_439\"", run.Screen);
            Assert.Contains("[server] recv createHero {\"HeroType\":\"Archer\",\"Name\":\"Zed\"}", run.Log);
            // With the archer class chosen, the hub must show portrait lihuiSpine_3.
            Assert.Contains("lihuiSpine_3", run.Screen);
            Assert.Contains("serverTimeLabel  \"Server Time:", run.Screen);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void AnAccountWithHeroesSelectsOneAndEntersTheHub()
        {
            // No world argument is given, so the run uses its default world, whose account already
            // lists heroes. hero_0 is the first row of that list.
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nshow SelectHeroWindow\nclick hero_0\nwait 1\nshow CastleWindow\nquit\n");

            Assert.Equal(0, run.ExitCode);
            Assert.Contains("label_name  \"Aldren\"", run.Screen);
            Assert.Contains("label_level  \"12\"", run.Screen);
            Assert.Contains("label_name  \"Mira\"", run.Screen);
            Assert.Contains("[server] recv selectHero {\"HeroUUID\":\"hero-aldren\"}", run.Log);
            // The hub shows the portrait of the chosen hero's class: Aldren is a knight.
            Assert.Contains("lihuiSpine_1", run.Screen);
            Assert.DoesNotContain("lihuiSpine_4", run.Screen);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void TheHubsBadgesAndServerTimeRefresh()
        {
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\nshow CastleWindow/serverTimeLabel\nshow btn_map\n" +
                "wait 2\nshow CastleWindow/serverTimeLabel\nquit\n");

            // Two shows of serverTimeLabel split the dump into three parts: the text before the
            // first show, then one part per show.
            var times = run.Screen.Split("serverTimeLabel");
            Assert.Equal(3, times.Length);
            // Only the first line of each part is compared, which holds the label's own text. The
            // two-second wait between the shows must change it.
            Assert.NotEqual(times[1].Split('\n')[0], times[2].Split('\n')[0]);
            // Aldren's highest stage (25) is past the first map chest, so the map's badge shows.
            Assert.Contains("haveNew  sprite:haveNew", times[1]);
        }

        [Fact]
        public void TheOfflineRewardButtonShowsWhenTheServerSwitchesTheRewardOnAtTheNextEntry()
        {
            // The first entry has the offline reward switched off, the second (after logging out) on.
            var world = JsonNode.Parse(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "world.json")));
            // on is the selectHero reply list from world.json, and off is a deep copy whose first
            // reply has isOfflineOpen false. The new two-element array holds off first and on
            // second, so the first entry into the hub gets the reward switched off and the
            // re-entry after logout gets it switched on.
            var on = world["on"]["selectHero"];
            var off = on.DeepClone();
            off[0]["data"]["isOfflineOpen"] = false;
            world["on"]["selectHero"] = new JsonArray(off, on.DeepClone());
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\nshow CastleWindow/buttonArray\n" +
                "click btn_settings\nclick btn_quit\nclick btn_yes\nwait 1\nclick btn_sdkLogin\nwait 1\nclick btn_start\nwait 1\nclick hero_0\nwait 1\n" +
                "show CastleWindow/buttonArray\nquit\n", world.ToJsonString());

            // hubs[1] is the buttonArray dump before the logout and hubs[2] the one after
            // re-entering.
            var hubs = run.Screen.Split("buttonArray");
            Assert.DoesNotContain("btn_offLineReward", hubs[1]);
            Assert.Contains("btn_offLineReward", hubs[2]);
        }
    }
}
