using Xunit;

namespace Game.Tests
{
    public class GuildBossTests
    {
        private const string InAGuild = "wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\nclick btn_consorita\nwait 1\n" +
            "type SearchGuild owl\nclick btn_search\nwait 1\nclick GuildInfoShowBar(Clone)/btn_join\nwait 1\n";

        [Fact]
        public void TheGuildBossIsCheeredAndFoughtAndItsAttendRewardPaidUntilNoTriesAreLeft()
        {
            var run = PlayerRun.Start(InAGuild + "click barButtonB\nwait 1\nshow GuildBossWindow\nclick btn_encourage\nwait 1\nshow btn_encourage\n" +
                "click btn_challenge\nclick btn_yes\nwait 5\nshow GuildBossAttendRewardPopup\nclick btn_quit\n" +
                "click FightWindow/btn_castle\nclick btn_consorita\nwait 1\nclick barButtonB\nwait 1\nclick btn_challenge\nshow ShortPopUpWindow\nquit\n");

            Assert.Equal(0, run.ExitCode);
            // The bar names the boss's monster; the first cheer costs 20 diamonds, the next 40.
            Assert.Contains("name  \"Ogre\"", run.Screen);
            Assert.Contains("[server] recv encourageGuildBossFight {\"myUUID\":\"hero-aldren\"}", run.Log);
            Assert.Contains("btn_encourage\n  diamondLabel  \"40\"", run.Screen);
            // The fight ends with the hero's damage uploaded and the attend reward's 200 gold shown.
            Assert.Contains("[server] recv guildBossFightStart {\"myUUID\":\"hero-aldren\",\"bossID\":\"1\"}", run.Log);
            Assert.Matches("recv guildBossFightDamageData \\{\"myUUID\":\"hero-aldren\",\"damage\":\"[1-9][0-9]*\",\"bossID\":\"1\"\\}", run.Log);
            Assert.Contains("label_num  \"x200\"", run.Screen);
            // The world's second entry leaves no tries: the challenge is refused with its message.
            Assert.Contains("label_message  \"LOCAL_TEXT_CS_583\"", run.Screen);
        }
    }
}
