using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
    public class GuildBossTests
    {
        private const string InAGuild = GuildTests.InAGuild;

        [Fact]
        public void TheGuildBossIsCheeredRankedAndFoughtAndItsAttendRewardPaidUntilNoTriesAreLeft()
        {
            var run = PlayerRun.Start(InAGuild + "click barButtonB\nwait 1\nshow GuildBossWindow\nclick btn_encourage\nwait 1\nshow btn_encourage\n" +
                "click btn_encourage\nwait 1\nclick btn_encourage\nwait 1\nclick btn_encourage\nwait 1\nshow btn_encourage\nshow ShortPopUpWindow\n" +
                "click GuildBossWindow/btn_rank\nwait 1\nshow RankScroll\nclick tag2state\nwait 1\nshow PRankScroll\nclick closeBtn\n" +
                "click GuildBossBar0/btn_challenge\nclick btn_yes\nwait 5\nshow GuildBossAttendRewardPopup\nclick btn_quit\n" +
                "click FightWindow/btn_castle\nclick btn_consorita\nwait 1\nclick barButtonB\nwait 1\nclick btn_challenge\nshow ShortPopUpWindow\nquit\n");

            Assert.Equal(0, run.ExitCode);
            // The bar names the boss's monster; the first cheer costs 20 diamonds, the next 40.
            Assert.Contains("name  \"Ogre\"", run.Screen);
            Assert.Contains("[server] recv encourageGuildBossFight {\"myUUID\":\"hero-aldren\"}", run.Log);
            Assert.Contains("btn_encourage\n  diamondLabel  \"40\"", run.Screen);
            // The third cheer spends the last of the 120 diamonds; the fourth (80) is refused with its message.
            Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(run.Log, "recv encourageGuildBossFight").Count);
            Assert.Contains("btn_encourage\n  diamondLabel  \"80\"", run.Screen);
            Assert.Contains("label_message  \"LOCAL_TEXT_CS_437\"", run.Screen);
            // The damage popup ranks the guilds, then the members by their damage to the boss.
            Assert.Contains("label_name  \"Night Owls\"", run.Screen);
            Assert.Contains("[server] recv getGuildMemberList", run.Log);
            Assert.Contains("GuildBossDamagePRankItem0\n    HeroName  \"Aldren Lv12\"", run.Screen);
            Assert.Contains("GuildBossDamagePRankItem2\n    HeroName  \"Mira Lv3\"", run.Screen);
            // The fight ends with the hero's damage uploaded and the attend reward's 200 gold shown.
            Assert.Contains("[server] recv guildBossFightStart {\"myUUID\":\"hero-aldren\",\"bossID\":\"1\"}", run.Log);
            Assert.Matches("recv guildBossFightDamageData \\{\"myUUID\":\"hero-aldren\",\"damage\":\"[1-9][0-9]*\",\"bossID\":\"1\"\\}", run.Log);
            Assert.Contains("label_num  \"x200\"", run.Screen);
            // The world's second entry leaves no tries: the challenge is refused with its message.
            Assert.Contains("label_message  \"LOCAL_TEXT_CS_583\"", run.Screen);
        }

        [Fact]
        public void TheGuildBossLootPaysAReachedDamageRewardOnceAndADefeatedBossKillRewardAndShowsTheRankPrizes()
        {
            var run = PlayerRun.Start(InAGuild + "click barButtonB\nwait 1\nclick btn_loot\nclick MailColumn0/RecieveButton\nwait 0.5\n" +
                "show totalDMGScroll\nclick RecieveAllButton\nshow ShortPopUpWindow\nclick GuildBossLootPopup/tag2state\nshow killScroll\n" +
                "click GuildBossLootPopup/tag3state\nshow rankScroll\nclick GuildBossLootPopup/CloseButton\nclick GuildBossWindow/btn_back\nclick barButtonB\nwait 1\n" +
                "click btn_loot\nclick GuildBossLootPopup/tag2state\nclick GuildBossKillRewardColumn0/RecieveButton\nwait 0.5\nquit\n");

            Assert.Equal(0, run.ExitCode);
            // The week's refresh clears the records; the 1000-damage reward (the hero dealt 3000) is taken and saved, the 50000 one is not reached.
            Assert.Contains("\"totalDamageRewardRecord\":\"[{\\\"PriceId\\\":1,\\\"IsGet\\\":true},{\\\"PriceId\\\":2,\\\"IsGet\\\":false}]\"", run.Log);
            Assert.Contains("ItemLabel  \"LOCAL_TEXT_CS_206\"\n    AlreadyRec  sprite:AlreadyRec\n  MailColumn1", run.Screen);
            Assert.Contains("label_message  \"LOCAL_TEXT_CS_586\"", run.Screen);
            // The boss still lives, so its kill reward cannot be taken yet.
            Assert.Contains("ItemLabel  \"LOCAL_TEXT_CS_206\"\n    RecieveButton  sprite:4.1_button_1_1\n      ButtonLabel  \"LOCAL_TEXT_CS_146\"", run.Screen);
            Assert.Contains("insLabel  \"2-10\"", run.Screen);
            Assert.Contains("prize1Label  \"x5000\"", run.Screen);
            // The world's second entry has boss 1 defeated: its kill reward (50 guild gold, after the damage reward's 20) is paid and recorded.
            Assert.Contains("[server] recv guildSaveData {\"myUUID\":\"hero-aldren\",\"guildGold\":70}", run.Log);
            Assert.Contains("\"killRewardRecord\":\"[{\\\"PriceId\\\":1,\\\"IsGet\\\":true},{\\\"PriceId\\\":2,\\\"IsGet\\\":false}]\"", run.Log);
            Assert.DoesNotContain("Exception", run.Log);
        }
        [Fact]
        public void ADamageRewardMissingFromTheSavedRecordIsTakenOnceAndRecorded()
        {
            // Saves from an earlier start hold no guild boss record, and mid-week no refresh fills it.
            var world = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "world.json")));
            world["on"]["initGuildBossData"][0].AsArray().RemoveAt(0);
            var dataDir = PlayerRun.NewDataDir();
            PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\nquit\n", null, dataDir);
            var run = PlayerRun.Start(InAGuild + "click barButtonB\nwait 1\nclick btn_loot\nclick MailColumn0/RecieveButton\nwait 0.5\nshow MailColumn0\nquit\n",
                world.ToJsonString(), dataDir);

            Assert.Contains("[server] recv guildSaveData {\"myUUID\":\"hero-aldren\",\"guildGold\":20}", run.Log);
            Assert.Contains("AlreadyRec  sprite:AlreadyRec", run.Screen);
            Assert.DoesNotContain("Exception", run.Log);
        }
        [Fact]
        public void TheGuildBattleIsCheeredUntilTheDiamondsRunShortAndItsStoreSellsForSoulCoins()
        {
            var run = PlayerRun.Start(InAGuild + "click barButtonBattle\nwait 1\nshow GuildBattleWindow\nclick GuildBattleWindow/btn_encourage\n" +
                "click HPEnc_btn\nclick btn_yes\nwait 1\nclick HPEnc_btn\nclick btn_yes\nwait 1\nshow GuildBattleEncouragePopup\nclick HPEnc_btn\nshow ShortPopUpWindow\n" +
                "click closebtn\nclick GuildBattleWindow/btn_store\nclick BattleStoreItem(Clone)/btn_purchase#1\nwait 1\nshow BattlePage\n" +
                "click BattlePage/btn_refresh\nclick BattleStoreItem(Clone)/btn_purchase#1\nwait 1\nshow BattlePage/label_guildCoin\n" +
                "click BattleStoreItem(Clone)/btn_purchase#2\nshow ShortPopUpWindow\nclick BattlePage/btn_back\nshow GuildBattleWindow\nquit\n");

            Assert.Equal(0, run.ExitCode);
            Assert.Contains("label_soulCoin  \"50\"", run.Screen);
            // Two HP cheers cost 30 and 60 of the hero's 120 diamonds and are logged; the third is refused.
            Assert.Contains("[server] recv guildBattleEncourage {\"myUUID\":\"hero-aldren\",\"isHP\":\"True\",\"cost\":\"60\"}", run.Log);
            Assert.Contains("BattleEncLogItem1\n      Label  \"LOCAL_CS_TEXT_JG_30\"", run.Screen);
            Assert.Contains("label_message  \"LOCAL_CS_TEXT_JG_36\"", run.Screen);
            // The store sells the first item for 20 of the 50 soul coins (sold out after its one purchase), and again for 20 after
            // the refresh; the second costs more soul coins than the hero has left.
            Assert.Contains("[server] recv battleStorePurchase {\"myUUID\":\"hero-aldren\",\"type\":\"Item\",\"price\":\"20\",\"value\":\"3\",\"ID\":\"1\"}", run.Log);
            Assert.Contains("label_guildCoin  \"30\"", run.Screen);
            Assert.Contains("soldOut", run.Screen);
            Assert.Contains("label_guildCoin  \"10\"", run.Screen);
            Assert.Contains("label_message  \"LOCAL_TEXT_CS_342\"", run.Screen);
            Assert.Contains("GuildBattleWindow\n  btn_back\n  btn_encourage\n  btn_store\n  label_soulCoin  \"10\"\n", run.Screen);
        }

        [Fact]
        public void TheGuildEnlistsThenGuardsItsBuildingsThenFightsAndTheBattleRankShowsTheGuild()
        {
            var run = PlayerRun.Start(InAGuild + "click barButtonBattle\nwait 1\nclick EnlistMemberColumn1/btn_choose\nclick EnlistMemberColumn0/btn_choose\n" +
                "click EnlistMemberColumn2/btn_choose\nclick EnlistMemberColumn2/btn_cancel\nclick btn_enlist\nwait 1\nshow label_enlistCount\n" +
                "click GuildBattleWindow/btn_back\nclick barButtonBattle\nwait 1\nshow build1\nshow build10\nclick build1\nclick guard2\nwait 1\n" +
                "show GuildBattleChooseDefensePopup\nclick btn_defenseIn\nwait 1\nshow GuildBattleBuildDetailPopup\nclick guard1\nwait 1\n" +
                "show GuildBattleDefenseDetailPopup\nclick UploadBtn\nwait 1\nclick GuildBattleDefenseDetailPopup/closebtn\nclick GuildBattleBuildDetailPopup/closeBtn\n" +
                "click GuildBattleWindow/btn_back\nclick barButtonBattle\nwait 1\nshow build2\nshow build7\nclick build6\nwait 1\nshow GuildBattleBuildDetailPopup\n" +
                "click GuildBattleBuildDetailPopup/closeBtn\nclick GuildBattleWindow/btn_back\nclick GuildMainWindow/btn_back\nclick btn_rank\nwait 0.5\nclick btn_guildBattle\nwait 1\nshow rank_guildBattle\nquit\n");

            Assert.Equal(0, run.ExitCode);
            // Enlisting: two of the three members chosen (the third chosen, then cancelled) are sent.
            Assert.Contains("[server] recv guildBattleEnlist {\"myUUID\":\"hero-aldren\",\"heroList\":\"[\\\"hero-bo\\\",\\\"hero-aldren\\\"]\"}", run.Log);
            Assert.Contains("label_enlistCount  \"2/15\"", run.Screen);
            // Preparing: our camp has one guard of three, the enemy's castle its bonus and a guard.
            Assert.Contains("build1  sprite:guildBattle_build3_o\n  bonusBar\n    bLabel  \"+10%\"\n  guardBar\n    gLabel  \"1/3\"", run.Screen);
            Assert.Contains("build10  sprite:guildBattle_build4_e\n  bonusBar\n    bLabel  \"+20%\"", run.Screen);
            // Only the enlisted member who guards nothing may defend; she joins the camp's guards.
            Assert.Contains("memberScroll\n    DefenseMemberColumn0\n      label_name  \"Mira\"", run.Screen);
            Assert.DoesNotContain("DefenseMemberColumn1", run.Screen);
            Assert.Contains("[server] recv guildBattleAddGuard {\"myUUID\":\"hero-aldren\",\"buildingID\":\"1\",\"heroUUID\":\"hero-mira\"}", run.Log);
            Assert.Contains("guardCountLabel  \"2/3\"", run.Screen);
            Assert.Contains("guard2\n    label_name  \"Mira\"", run.Screen);
            // The hero's own defense: its slotted genius and skills, and the upload while Preparing (the power of
            // Aldren at level 20, which his first clear gave).
            Assert.Contains("geniusbg\n    commonInfoGenius(Clone)  sprite:1\n      frame  sprite:kuang_1\n      label_level  \"2\"\n  skill1\n    skillIcon  sprite:skill_1\n    label_level  \"3\"", run.Screen);
            Assert.Contains("UploadBtn", run.Screen);
            Assert.Contains("[server] recv uploadGuildBattleInfo {\"myUUID\":\"hero-aldren\",\"Power\":430,", run.Log);
            // Fighting: our unguarded building shows destroyed, an enemy one its guards left; a fallen enemy building's detail opens.
            Assert.Contains("build2  sprite:guildBattle_build1_o_destroyed", run.Screen);
            Assert.Contains("build7  sprite:guildBattle_build1_e\n  bonusBar\n    bLabel  \"+10%\"\n  guardBar\n    gLabel  \"1/3\"", run.Screen);
            Assert.Contains("title  \"LOCAL_TEXT_CS_184\"\n  closeBtn\n  buildIcon  sprite:guildBattle_build3_e_destroyed", run.Screen);
            Assert.Contains("guardCountLabel  \"3/3\"", run.Screen);
            // The battle rank lists the guilds and the hero's own guild's place.
            Assert.Contains("myRankItem\n    sprite_honour  sprite:5.5_2_2\n    guildIcon  sprite:5.8_tb_5\n    label_name  \"Night Owls\"", run.Screen);
            Assert.Contains("GuildBattleRankItem2\n      sprite_honour  sprite:5.5_2_3\n      guildIcon  sprite:5.8_tb_1\n      label_name  \"Red Foxes\"", run.Screen);
        }
    }
}
