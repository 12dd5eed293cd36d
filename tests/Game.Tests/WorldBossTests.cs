/*
 * Runs scripted player sessions through the world boss window and the activities page and checks
 * the screen dumps and the server log. Each script goes from the start screen to the hub and picks
 * the first hero. One test starts from an edited copy of world.json. The assertions follow the
 * hero's saved courage essence through the cheers, the store, the kill and attend rewards and the
 * fight. A second class shares the game fixture and sets the boss manager's counts and the hero's
 * diamonds directly, to check refusals that never reach the server.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
    public class WorldBossTests
    {
        /// <summary>
        /// Repeated four times below, one more than the 120 diamonds pay for at 20, 40 and 60.
        /// </summary>
        private const string Cheer = "click btn_encourage\nwait 0.3\n";

        [Fact]
        public void FromTheHubTheBossIsFoughtItsRewardsTakenAndNoOtherChallengeStartsMeanwhile()
        {
            // Order matters: cheers and store refreshes come first, then the ranking and loot
            // popups, then the challenge that starts the fight before the castle and PvP clicks
            // that must be refused, and the 6 second wait comes before the attend reward popup is
            // shown.
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\nclick btn_worldBoss\nwait 0.5\n"
                + "show WorldBossWindow\n" + Cheer + Cheer + Cheer + Cheer + "show WorldBossWindow/label_encourage\nshow ShortPopUpWindow\n"
                + "click btn_store\nshow WorldBossPage/label_refreshPrice\nclick btn_refresh\nshow WorldBossPage/label_refreshPrice\n"
                + "click btn_refresh\nshow ShortPopUpWindow\nclick WorldBossPage/btn_back\n"
                + "click btn_damage\nwait 0.5\nshow PRankScroll\nclick closeBtn\n"
                + "click btn_loot\nwait 0.5\nclick killColumn_1/RecieveButton\nshow WorldBossLootPopup\nclick WorldBossLootPopup/closeBtn\n"
                + "click btn_challenge\nwait 0.2\nclick FightWindow/btn_castle\nwait 0.2\nclick btn_pvp\nwait 6\nshow WorldBossAttendRewardPopup\nquit\n");

            Assert.Equal(0, run.ExitCode);
            Assert.Contains("label_bossHp  \"80000/100000\"", run.Screen);
            Assert.Contains("label_chance  \"3\"", run.Screen);
            // The courage essence saved on the server is read at the hero's entry.
            Assert.Contains("label_courage  \"12\"", run.Screen);
            // Three cheers (20, 40, 60) spend the 120 diamonds; the fourth is refused with its message.
            Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(run.Log, "recv encourageWorldBossFight").Count);
            Assert.Contains("label_encourage  \"3\"", run.Screen);
            Assert.Contains("label_message  \"LOCAL_TEXT_CS_437\"", run.Screen);
            // The store's first restock of the day is free, the next costs the WorldStore price (40), too many now.
            Assert.Contains("label_refreshPrice  \"LOCAL_TEXT_CS_114\"\nlabel_refreshPrice  \"40\"", run.Screen);
            Assert.Contains("label_message  \"LOCAL_TEXT_CS_600\"", run.Screen);
            // The damage ranking, the first place with its medal.
            Assert.Contains("label_guildName  \"Iron Wolves\"", run.Screen);
            Assert.Contains("sprite_honour  sprite:5.5_2_1", run.Screen);
            // The first level's kill reward (10 essence) is taken once (the second is not reached) and saved.
            Assert.Contains("\"myCourageEssence\":22,\"killRewardRecord\":\"[{\\\"PriceId\\\":1,\\\"IsGet\\\":true},{\\\"PriceId\\\":2,\\\"IsGet\\\":false}]\"", run.Log);
            Assert.Contains("prize1Label  \"x100\"", run.Screen);
            // The fight's damage goes to the server and the attend reward shows.
            Assert.Contains("recv worldBossFightStart {\"myUUID\":\"hero-aldren\",\"bossID\":\"2\"}", run.Log);
            Assert.Contains("recv worldBossFightDamageData {\"myUUID\":\"hero-aldren\",\"damage\":", run.Log);
            Assert.Contains("label_num  \"x5\"", run.Screen);
            // The 22 from the kill reward plus the attend reward's 5 gives 27 in the save.
            Assert.Contains("\"myCourageEssence\":27,", run.Log);
            // PvP is refused while the world boss fight runs.
            Assert.DoesNotContain("recv enterPvp", run.Log);
            Assert.DoesNotContain("Exception", run.Log);
        }

        [Fact]
        public void AKillRewardMissingFromTheSavedRecordIsTakenOnce()
        {
            // The server's save holds no kill record yet, and the day's reset has passed.
            var world = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "world.json")));
            var hero = world["on"]["selectHero"][0]["data"];
            // The empty record has no entry for the first level's reward; the double click below
            // checks that taking it adds exactly one entry and pays once.
            hero["worldBossSaveData"]["killRewardRecord"] = "[]";
            hero["needRefreshCommonData"] = false;
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\nclick btn_worldBoss\nwait 0.5\n"
                + "click btn_loot\nwait 0.5\nclick killColumn_1/RecieveButton\nclick killColumn_1/RecieveButton\nwait 0.5\nquit\n", world.ToJsonString());

            Assert.Contains("\"myCourageEssence\":22,\"killRewardRecord\":\"[{\\\"PriceId\\\":1,\\\"IsGet\\\":true}]\"", run.Log);
            // A single produce line for 10 essence proves that the second click paid nothing.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(run.Log, "LogItemProduce: 0, CourageEssence, 10,"));
        }

        [Fact]
        public void TheWorldBossStoreSellsForCourageEssence()
        {
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\nclick btn_worldBoss\nwait 0.5\n"
                + "click btn_store\nclick btn_purchase\nwait 0.3\nshow WorldBossPage\nquit\n");

            Assert.Equal(0, run.ExitCode);
            // 5 of the hero's 12 essence buy the goods, which are then sold out.
            Assert.Contains("label_guildCoin  \"7\"", run.Screen);
            // In the dump, soldOut is indented as a child of btn_purchase.
            Assert.Contains("btn_purchase\n      soldOut", run.Screen);
            Assert.Contains("\"myCourageEssence\":7,", run.Log);
            Assert.DoesNotContain("Exception", run.Log);
        }

        [Fact]
        public void TheActivitiesShowThePvpDamageRankingAndItsPrizes()
        {
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\nclick btn_activity\nwait 0.3\n"
                + "click btn_ActivityPvpDamageRankPage\nwait 0.5\nshow ActivityPvpDamageRankPage\nquit\n");

            Assert.Contains("recv getPvpDamageRank {\"HeroUUID\":\"hero-aldren\"}", run.Log);
            // \s+ lets the pattern span the dump's line breaks and indentation, so the fields need
            // only appear in this order.
            Assert.Matches("label_describe  \"1-3\"\\s+label_num  \"x400\"", run.Screen);
            Assert.Matches("PvpDamageRankItem0  sprite:4.6_ban_1_2\\s+label_rank  \"1\"\\s+label_name  \"Kessa\"\\s+spri_reward  sprite:5.5_2_1\\s+label_damage  \"98,000\"", run.Screen);
            Assert.DoesNotContain("exception", run.Log);
        }
    }
}

namespace Game.Tests
{
    /// <summary>
    /// Shares the game fixture; the constructor opens CastleWindow so each test can reach the world
    /// boss button from it.
    /// </summary>
    [Collection("game")]
    public class WorldBossRefusalTests
    {
        private readonly GameFixture _game;

        public WorldBossRefusalTests(GameFixture game)
        {
            _game = game;
            FensaVel.UI.MMUIManager.Instance.OpenWindow("CastleWindow");
        }

        [Fact]
        public void TheWorldBossWindowRefusesAChallengeWithNoTriesAndACheerPastItsCountOrPurse()
        {
            var boss = IxdeZo.Data.WorldBossManager.Instance;
            _game.Command("click CastleWindow/btn_worldBoss");
            // The counts are set directly on the manager singleton, so the click is refused on the
            // client and a popup opens.
            boss.ChallengeChanceRemain = 0;
            _game.Command("click WorldBossWindow/btn_challenge");
            Assert.Contains("LOCAL_TEXT_CS_583", _game.Command("show ShortPopUpWindow"));

            boss.EncourageCount = 10;
            _game.Command("click WorldBossWindow/btn_encourage");
            Assert.Contains("LOCAL_TEXT_CS_587", _game.Command("show ShortPopUpWindow"));

            // With nine cheers used and 199 diamonds, the cheer is refused with the diamond
            // message and nothing is taken; the old diamond count is put back afterward because
            // the fixture's hero is shared.
            boss.EncourageCount = 9;
            int diamond = IxdeZo.User.Me.CurHero.Diamond;
            IxdeZo.User.Me.CurHero.Diamond = 199;
            _game.Command("click WorldBossWindow/btn_encourage");
            Assert.Contains("LOCAL_TEXT_CS_437", _game.Command("show ShortPopUpWindow"));
            Assert.Equal(199, IxdeZo.User.Me.CurHero.Diamond);
            IxdeZo.User.Me.CurHero.Diamond = diamond;

            // Neither the challenge nor any cheer was sent to the server.
            Assert.DoesNotContain("recv worldBossFightStart", _game.Log);
            Assert.DoesNotContain("recv encourageWorldBossFight", _game.Log);
            _game.Command("click WorldBossWindow/btn_back");
        }
    }
}
