/*
 * Drives a separate player process through scripted input and checks what it shows and logs for
 * the guild features: creating, searching for and joining a guild, gifts and requests, donations,
 * techs, tasks, the store, the guild ranking, member roles, leaving and dissolving. Each test
 * builds a newline-separated script of wait, click, type, show and quit commands and passes it to
 * PlayerRun.Start. It then asserts on run.Screen, the text written by each show command, and on
 * run.Log, which includes the lines the server reports receiving. Most scripts begin with the Hub
 * or InAGuild prefix, so the steps those prefixes take are the starting point for every later
 * command.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Has no collection attribute or fixture, so no state passes between tests except the two
    /// script constants; every result comes from the test's own run.
    /// </summary>
    public class GuildTests
    {
        /// <summary>
        /// Enters the game through the start button and the first hero slot, then opens the guild
        /// section. The waits give loading and replies time to finish before the next click.
        /// Scripts that start here begin with a hero outside any guild, where the create and join
        /// buttons are present.
        /// </summary>
        private const string Hub = "wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\nclick btn_consorita\nwait 1\n";
        // Joins the world's guild as a member, from the guild section's search.
        internal const string InAGuild = Hub + "type SearchGuild owl\nclick btn_search\nwait 1\nclick GuildInfoShowBar(Clone)/btn_join\nwait 1\n";

        [Fact]
        public void WithoutAGuildTheHeroCreatesOneAfterTheChecksAndSeesTheGifts()
        {
            // The name Lions is submitted twice, each time with a yes confirmation and a
            // ShortPopUpWindow dump. GuildMainWindow is shown only after the second submission.
            // Before that, btn_createGuild is clicked once before any name is typed, which
            // produces the first popup.
            var run = PlayerRun.Start(Hub + "show GuildScroll\nclick btn_create\nclick btn_createGuild\nshow ShortPopUpWindow\n" +
                "click btn_chooseBadge\nclick GuildBadgeIcon(Clone)#4\n" +
                "type inputName Lions\nclick btn_createGuild\nclick btn_yes\nwait 1\nshow ShortPopUpWindow\n" +
                "click btn_createGuild\nclick btn_yes\nwait 1\nshow GuildMainWindow\n" +
                "click barButtonG\nwait 1\nshow RequestScroll\nclick GeniusRequestItem0/btn_send\nshow ShortPopUpWindow\n" +
                "click btn_request\nshow GuildGeniusRequestPopup\nclick acceptBtn\nshow GuildGeniusRequestPopup\n" +
                "click GuildGiftWindow/btn_back\nclick GuildMainWindow/btn_back\nclick btn_rank\nwait 0.3\nclick EDTotalRankPopup/btn_guild\nwait 0.3\nshow rank_guild/myRankItem\nquit\n");

            Assert.Equal(0, run.ExitCode);
            // The recommended guilds are listed; an empty name is refused here, a taken one by the server.
            Assert.Contains("guildName  \"Iron Wolves\"", run.Screen);
            // The popup from the submission made with no name typed.
            Assert.Contains("label_message  \"LOCAL_TEXT_CS_593\"", run.Screen);
            // The popup that follows the first submission of the typed name.
            Assert.Contains("label_message  \"LOCAL_TEXT_CS_279\"", run.Screen);
            // The request carries the badge picked by clicking the fourth GuildBadgeIcon clone,
            // and the name typed into inputName.
            Assert.Contains("[server] recv createAGuild {\"myUUID\":\"hero-aldren\",\"guildName\":\"Lions\",\"badgeID\":\"4\"", run.Log);
            // Starting at the first GuildMainWindow dump keeps the recommended-guild list out of
            // the checks below, because that list also prints guildName rows.
            var main = run.Screen.Substring(run.Screen.IndexOf("GuildMainWindow"));
            Assert.Contains("guildName  \"Lions\"", main);
            Assert.Contains("guildIcon  sprite:5.8_tb_4", main);
            // Mira's request for Flame fragments is listed; Aldren has none to give, and no genius
            // to ask for, so the request popup is empty and its accept button closes it.
            Assert.Contains("geniusName  \"Flame\"", main);
            Assert.Contains("explabel  \"3/10\"", main);
            Assert.Contains("label_message  \"LOCAL_TEXT_CS_582\"", main);
            Assert.Contains("emptyInfo  \"\"", main);
            // A show of a window that is no longer open prints "no such object", so this proves
            // that acceptBtn closed the popup.
            Assert.Contains("no such object: GuildGeniusRequestPopup\n", run.Screen);
            // The made guild has its own row in the guild ranking.
            Assert.Matches("myRankItem\n +sprite_honour  sprite:5.5_2_3\n +guildIcon  sprite:5.8_tb_4\n +label_name  \"Lions\"\n +label_level  \"Lv1\"", run.Screen);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void JoiningTheFirstRecommendedGuildShowsItItsLeaderAmongTheMembersAndItsRankRow()
        {
            // The "#1" suffix picks the first of the cloned join buttons. The guildName dump is
            // taken right after the join, before the hall is opened.
            var run = PlayerRun.Start(Hub + "click GuildInfoShowBar(Clone)/btn_join#1\nwait 1\nshow GuildMainWindow/guildName\nclick btn_hall\nwait 1\n" +
                "click btn_guildMember\nshow memberScroll\nclick GuildHallWindow/btn_back\nclick GuildMainWindow/btn_back\nclick btn_rank\nwait 0.3\n" +
                "click EDTotalRankPopup/btn_guild\nwait 0.3\nshow rank_guild/myRankItem\nquit\n");

            // The first recommended guild is sent as guild 11.
            Assert.Contains("[server] recv joinAGuild {\"myUUID\":\"hero-aldren\",\"targetGuildID\":\"11\"}", run.Log);
            Assert.Contains("guildName  \"Iron Wolves\"", run.Screen);
            // The leader (LOCAL_TEXT_CS_142) is Rurik; Aldren is a member.
            Assert.Matches("label_name  \"Rurik\"\n.*\n +label_author  \"LOCAL_TEXT_CS_142\"", run.Screen);
            Assert.Matches("label_name  \"Aldren\"\n.*\n +label_author  \"LOCAL_TEXT_CS_144\"", run.Screen);
            // After the join, the player's rank row describes the joined guild rather than being
            // empty.
            Assert.Matches("myRankItem\n +sprite_honour  sprite:5.5_2_1\n +guildIcon  sprite:5.8_tb_3\n +label_name  \"Iron Wolves\"\n +label_level  \"Lv4\"", run.Screen);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void AGiftPastTheGeniussLimitAndASecondRequestOfTheDayAreRefused()
        {
            // The kit gives Flame's fragments; Flame's GiftNum is 2.
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\nclick btn_settings\nclick btn_mail\nwait 1\n" +
                "click RecieveAllButton\nwait 1\nclick MailBoxPopup/CloseButton\nclick SettingPopup/btn_close\nclick btn_genius\nclick genius_1/btn_detail\n" +
                "click GeniusWindow/btn_close\nclick btn_consorita\nwait 1\nclick GuildInfoShowBar(Clone)/btn_join#1\nwait 1\n" +
                "click barButtonG\nwait 1\nclick GeniusRequestItem0/btn_send\nwait 1\nclick GeniusRequestItem0/btn_send\nwait 1\n" +
                "click GeniusRequestItem0/btn_send\nwait 1\nshow ShortPopUpWindow\nshow RequestScroll\nclick btn_request\n" +
                "click OptionalRequestGeniusItem(Clone)\nclick acceptBtn\nwait 1\nclick btn_request\nshow ShortPopUpWindow\nquit\n");

            // Three sends are clicked but only two reach the server, which matches a limit of 2.
            // The third click gives the popup checked next.
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(run.Log, "recv sendAGeniusFrag").Count);
            Assert.Contains("label_message  \"LOCAL_TEXT_CS_579\"", run.Screen);
            // The request's progress after the two accepted gifts.
            Assert.Contains("explabel  \"5/10\"", run.Screen);
            Assert.Contains("[server] recv sendGeniusRequest", run.Log);
            // The popup for the second btn_request click, made after the first request was sent
            // with acceptBtn.
            Assert.Contains("label_message  \"LOCAL_TEXT_CS_602\"", run.Screen);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void TheTasksCountTheStagesKillsAndTheMeltedPieces()
        {
            // Forges one piece with makeEquip1, then melts and confirms it, and goes back to the
            // guild so that the task window is drawn with these counts.
            var run = PlayerRun.Start(InAGuild + "click GuildMainWindow/btn_back\nclick btn_weapon\nclick makeEquip1/btn_startMake\nclick btn_melt\n" +
                "click btn_startMelt\nclick btn_yes\nclick btn_back\nclick btn_consorita\nwait 1\nclick barButtonTsk\nshow GuildTaskWindow\nquit\n");

            // The three tasks' slots are drawn at random; each target tells its task.
            Assert.Matches("progressLabel  \"[1-9][0-9]*/50\"", run.Screen);
            // The single confirmed melt shows as 1 of a target of 3.
            Assert.Contains("progressLabel  \"1/3\"", run.Screen);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void TheRanksShowTheGuildsByPowerAndNoRowForAHeroWithoutAGuild()
        {
            // Opens the guild ranking without entering the guild section first, so the hero has no
            // guild.
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\nclick btn_rank\nwait 0.3\n" +
                "click EDTotalRankPopup/btn_guild\nwait 0.3\nshow rank_guild\nquit\n");

            // The ranking is fetched from the server, keyed by the hero's id.
            Assert.Contains("recv getGuildTotalPowerRank {\"HeroUUID\":\"hero-aldren\"}", run.Log);
            // emptyRankItem comes directly before the first guild row: with no guild there is no
            // myRankItem row. "\s+" accepts any indentation between fields. The first row is the
            // guild with 48000 power.
            Assert.Matches("rank_guild\\s+emptyRankItem\\s+enemy_panel\\s+GuildRankItem0\\s+sprite_honour  sprite:5.5_2_1\\s+guildIcon  sprite:5.8_tb_3\\s+" +
                "label_name  \"Iron Wolves\"\\s+label_level  \"Lv4\"\\s+label_power  \"48000\"", run.Screen);
            Assert.Contains("label_name  \"Night Owls\"", run.Screen);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void AHeroSearchesJoinsDonatesLearnsATechAndFinishesATask()
        {
            // Order matters. The tech is tried before any donation, so it is refused. Two
            // donations follow: the first succeeds and the second is refused. The tech is then
            // learned with the donated gold, and finally all three tasks are accepted.
            var run = PlayerRun.Start(InAGuild +
                "show GuildMainWindow/guildName\nclick barButtonT\nclick GuildTechItem(Clone)#1\nclick btn_learn\nshow ShortPopUpWindow\nclick btn_back\n" +
                "click btn_donate\nwait 1\nclick btn_donate2\nwait 1\nshow DonateLog/itemParent\n" +
                "show btn_curGuildGold\nclick btn_donate2\nwait 1\nshow ShortPopUpWindow\n" +
                "click btn_back\nshow barButtonTsk\nclick barButtonT\nclick GuildTechItem(Clone)#1\nclick btn_learn\nwait 1\nshow GuildTechWindow\n" +
                "click btn_back\nclick barButtonTsk\nshow GuildTaskWindow\nclick Task1/btn_accept\nclick Task2/btn_accept\nclick Task3/btn_accept\n" +
                "show GuildTaskWindow\nquit\n");

            Assert.Equal(0, run.ExitCode);
            // The search string comes from the "type SearchGuild owl" step in InAGuild.
            Assert.Contains("[server] recv searchGuild {\"myUUID\":\"hero-aldren\",\"searchString\":\"owl\"}", run.Log);
            // The join from the search results targets guild 12, the one shown as Night Owls.
            Assert.Contains("[server] recv joinAGuild {\"myUUID\":\"hero-aldren\",\"targetGuildID\":\"12\"}", run.Log);
            Assert.Contains("guildName  \"Night Owls\"", run.Screen);
            // The second donation level costs diamonds and gives 60 guild gold; the refreshed log
            // has two lines; the day's last chance is then used up.
            Assert.Contains("[server] recv guildDonate {\"myUUID\":\"hero-aldren\",\"donateLvl\":\"2\",\"getGold\":\"60\",\"getExp\":\"100\"}", run.Log);
            // Splitting on the item name and subtracting one counts its occurrences: the donation
            // log dump holds exactly two entries.
            Assert.Equal(2, run.Screen.Split("GuildLogItem(Clone)").Length - 1);
            Assert.Contains("goldLabel  \"60\"", run.Screen);
            Assert.Contains("label_message  \"LOCAL_TEXT_CS_290\"", run.Screen);
            // The first tier of the HP tech costs 50 guild gold: refused without gold, learned after the
            // donation, which leaves 10 and gives +2% HP.
            Assert.Contains("label_message  \"LOCAL_TEXT_CS_614\"", run.Screen);
            Assert.Contains("[server] recv learnGuildTech {\"myUUID\":\"hero-aldren\",\"level\":\"1\",\"type\":\"HP\"}", run.Log);
            // LastIndexOf selects the final GuildTechWindow dump, taken after the tech was
            // learned. Worked through: 60 gold donated minus the tier's 50 leaves 10.
            var tech = run.Screen.Substring(run.Screen.LastIndexOf("GuildTechWindow"));
            Assert.Contains("ggoldLabel  \"10\"", tech);
            Assert.Contains("hplabel  \"+2%\"", tech);
            // The day's donation completes the donation task (the task button shows its badge), whose
            // slot gets the fourth task once its reward is taken; the other two tasks are not done.
            Assert.Contains("barButtonTsk\n  haveNew  sprite:haveNew", run.Screen);
            // The screen holds two GuildTaskWindow dumps, so the last two pieces are the dump
            // before the accept clicks and the dump after them.
            var tasks = run.Screen.Split("GuildTaskWindow");
            Assert.Contains("title  \"GUILD_TASK_NAME_1\"", tasks[tasks.Length - 2]);
            // A six-space-indented "get" line marks a task whose reward can be taken. Exactly one
            // is present before the accept clicks.
            Assert.Equal(1, tasks[tasks.Length - 2].Split("      get").Length - 1);
            Assert.DoesNotContain("GUILD_TASK_NAME_1", tasks[tasks.Length - 1]);
            Assert.Contains("title  \"GUILD_TASK_NAME_4\"", tasks[tasks.Length - 1]);
            // Its rewards include 30 guild gold, added to the 10 that the tech left.
            Assert.Contains("goldLabel  \"40\"", tasks[tasks.Length - 1]);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void TheHallListsTheMembersAndLeavingTheGuildClosesIt()
        {
            // Leaves the guild from the hall's exit button and its yes confirmation, then shows
            // the hall again.
            var run = PlayerRun.Start(InAGuild +
                "click btn_hall\nwait 1\nclick btn_guildMember\nshow GuildHallWindow\nclick btn_exitGuild\nclick btn_yes\nwait 1\nshow GuildHallWindow\nquit\n");

            Assert.Contains("recv getGuildMemberList {\"myUUID\":\"hero-aldren\"}", run.Log);
            // "[\s\S]*" matches across lines, so this checks the 3/20 count first, then three
            // members in this order.
            Assert.Matches("memberCountlabel  \"3/20\"[\\s\\S]*label_name  \"Aldren\"[\\s\\S]*label_name  \"Bo\"[\\s\\S]*label_name  \"Mira\"", run.Screen);
            Assert.Contains("label_name  \"Tor\"", run.Screen);
            Assert.Contains("recv exitGuild {\"myUUID\":\"hero-aldren\"}", run.Log);
            // The final show no longer finds the hall, so leaving closed it.
            Assert.EndsWith("no such object: GuildHallWindow\n", run.Screen);
        }

        [Fact]
        public void ALeaderRaisesAMembersRoleChangesTheSettingsAndDissolvesTheGuild()
        {
            // Creates the guild as in the first test and becomes its leader. It then raises the
            // first other member from the member line's info popup and saves a description,
            // option3 and a power requirement. Finally it uses the exit button, which as leader
            // dissolves the guild.
            var run = PlayerRun.Start(Hub + "click btn_create\nclick btn_chooseBadge\nclick GuildBadgeIcon(Clone)#4\ntype inputName Lions\n" +
                "click btn_createGuild\nclick btn_yes\nwait 1\nclick btn_createGuild\nclick btn_yes\nwait 1\n" +
                "click btn_hall\nwait 1\nclick btn_guildMember\nclick GuildMemberLine1/btn_info\nwait 0.5\nshow GuildMemberInfoPopup\nclick btn_changeAuthor\nwait 1\n" +
                "click btn_guildInfo\nshow GuildInfo\nclick btn_setting\ntype inputDes Hello\nclick option3\ntype needpowerinput 2000\nclick btn_save\nwait 1\n" +
                "show GuildInfo\nclick btn_exitGuild\nclick btn_yes\nwait 1\nquit\n");

            Assert.Contains("label_name  \"Bo\"", run.Screen.Substring(run.Screen.IndexOf("GuildMemberInfoPopup")));
            Assert.Contains("recv authorImprove {\"myUUID\":\"hero-aldren\",\"memberUUID\":\"hero-bo\"}", run.Log);
            // option3 is sent as the NeedPower entry mode, together with the typed requirement
            // 2000 and description Hello. The badge stays 4.
            Assert.Contains("recv changeGuildSetting {\"myUUID\":\"hero-aldren\",\"badgeID\":\"4\",\"entryMode\":\"NeedPower\",\"needPower\":\"2000\",\"guildDes\":\"Hello\"}", run.Log);
            // The created guild is sent as guild 7.
            Assert.Contains("recv dissolveGuild {\"myUUID\":\"hero-aldren\",\"guildID\":\"7\"}", run.Log);
            // The role's and the settings' replies describe the guild made, with the new settings.
            var infos = run.Screen.Split("GuildInfo\n");
            // "(\n.*)*" lets any number of lines sit between the level and the description.
            Assert.Matches("guildName  \"Lions\"\n +guildLevel  \"1\"(\n.*)*\n +guildDesLabel  \"\"", infos[1]);
            Assert.Matches("guildName  \"Lions\"\n +guildLevel  \"1\"(\n.*)*\n +guildDesLabel  \"Hello\"", infos[2]);
        }

        [Fact]
        public void TheJoinedGuildIsTheOneThatItsLaterRepliesAndItsRankRowDescribeSoItsBattleOpens()
        {
            // Donates once, then reads the guild name from two paths: after returning from the
            // donation, and after reopening the guild from the hub. It also shows the rank row,
            // opens the battle window, leaves the guild, and shows the ranking's empty row.
            var run = PlayerRun.Start(InAGuild + "click btn_donate\nwait 1\nclick btn_donate2\nwait 1\nclick btn_back\nshow GuildMainWindow/guildName\n" +
                "click GuildMainWindow/btn_back\nclick btn_rank\nwait 0.3\nclick EDTotalRankPopup/btn_guild\nwait 0.3\nshow rank_guild/myRankItem\n" +
                "click EDTotalRankPopup/btn_close\nclick btn_consorita\nwait 1\nshow GuildMainWindow\nclick barButtonBattle\nwait 1\nshow GuildBattleWindow/btn_store\n" +
                "click GuildBattleWindow/btn_back\nclick btn_hall\nwait 1\nclick btn_exitGuild\nclick btn_yes\nwait 1\n" +
                "click btn_rank\nwait 0.3\nclick EDTotalRankPopup/btn_guild\nwait 0.3\nshow rank_guild/emptyRankItem\nquit\n");

            // After the donation (getGuildMainData) and from the hub (initGuildMainData): Night Owls, level 3.
            Assert.Equal(2, run.Screen.Split("guildName  \"Night Owls\"").Length - 1);
            // The level and leader come from the server's guild data for the joined guild.
            Assert.Contains("guildLevel  \"3\"", run.Screen);
            Assert.Contains("leaderName  \"Tor\"", run.Screen);
            Assert.DoesNotContain("Stand-in Guild", run.Screen);
            // Its rank row while in it, none after leaving it; its battle opens (a guild of level 3).
            Assert.Matches("myRankItem\n +sprite_honour  sprite:5.5_2_2\n +guildIcon  sprite:5.8_tb_5\n +label_name  \"Night Owls\"\n +label_level  \"Lv3\"", run.Screen);
            // Opening barButtonBattle reaches the server for battle data, and its window has a
            // store button.
            Assert.Contains("[server] recv getGuildBattleBasicData", run.Log);
            Assert.Contains("btn_store", run.Screen);
            // After leaving, the last dump is the empty rank row, so no row is drawn for the hero.
            Assert.EndsWith("emptyRankItem\n", run.Screen);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void TheGuildStorePageSellsForGuildGoldAndRefreshes()
        {
            // Donates for guild gold, then buys from the guild store twice and refreshes it. It
            // then goes back twice and reopens the guild from the hub to read the leader name.
            var run = PlayerRun.Start(InAGuild +
                "click btn_donate\nwait 1\nclick btn_donate2\nwait 1\nclick btn_back\nclick btn_shop\n" +
                "click GuildStoreItem(Clone)/btn_purchase#1\nshow StoreWindow\nclick GuildStoreItem(Clone)/btn_purchase#2\nshow ShortPopUpWindow\n" +
                "click GuildPage/btn_refresh\nshow GuildPage\nclick GuildPage/btn_back\nshow GuildMainWindow/guildName\n" +
                "click btn_back\nclick btn_consorita\nwait 1\nshow GuildMainWindow/leaderName\nquit\n");

            Assert.Equal(0, run.ExitCode);
            // The 60 guild gold of the donation buy the first item (30), which is then sold out; the
            // second (70) is refused; the day's first refresh is free and puts the first item back.
            var pages = run.Screen.Split("GuildPage");
            // Worked through: 60 donated minus the 30 price leaves 30 coins.
            Assert.Contains("label_guildCoin  \"30\"", pages[1]);
            Assert.Contains("soldOut", pages[1]);
            // The purchase request names the guild store, the GuildGold currency, the item and its
            // price of 30.
            Assert.Contains("[server] recv storeResult {\"myUUID\":\"hero-aldren\",\"storeType\":\"guildStore\",\"usedItemType\":\"GuildGold\",\"itemName\":\"Stamina potion\",\"price\":30", run.Log);
            // The popup for the second purchase.
            Assert.Contains("label_message  \"LOCAL_TEXT_CS_373\"", run.Screen);
            Assert.DoesNotContain("soldOut", pages[2]);
            Assert.Contains("label_refreshPrice  \"30\"", pages[2]);
            // Back returns to the guild window that opened the store; from the hub, a hero in a guild
            // goes to it through the server's guild data.
            Assert.DoesNotContain("Stand-in Guild", run.Screen);
            // Reopening from the hub asks the server for guild data without the member list.
            Assert.Contains("[server] recv initGuildMainDataWithoutMemberList {\"myUUID\":\"hero-aldren\"}", run.Log);
            // The script ends on the leader name read from the reopened guild window.
            Assert.EndsWith("leaderName  \"Tor\"\n", run.Screen);
            Assert.DoesNotContain("exception", run.Log);
        }
    }
}
