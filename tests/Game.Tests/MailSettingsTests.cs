using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
    public class MailSettingsTests
    {
        private const string EnterHub = "wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\n";

        [Fact]
        public void TheSettingsPagesWorkAndTheChosenLanguageIsReadAtTheNextStart()
        {
            var dataDir = PlayerRun.NewDataDir();
            var run = PlayerRun.Start(EnterHub + "click btn_settings\nshow btn_quit\nclick btn_setting\ntype backVolumeSlider 0.4\ntype totalvolumeSlider 0.25\nclick btn_quality_2\nshow VolumePage\n" +
                "click SettingPopup/btn_close\nclick btn_settings\nclick btn_announce\nshow AnnouncementPopup\nclick btn_confirm\n" +
                "click btn_setlan\nclick btn_Russian\nclick btn_blackList\nshow BlackListPopup/EmptyInfo\nclick BlackListPopup/btn_close\n" +
                "type input_changeCode GIFT-2026\nclick btn_get\nclick btn_localLog\nwait 1\nshow ShortPopUpWindow\n" +
                "click btn_quit\nclick btn_yes\nwait 1\nshow LoginWindow\nquit\n", null, dataDir);

            Assert.Contains("label_id  \"ID:hero-aldren\"", run.Screen);
            Assert.Contains("btn_quality_2\n    choose  sprite:choose", run.Screen);
            Assert.DoesNotContain("btn_quality_0\n    choose", run.Screen);
            // The sliders save their volumes, which the page reads back as it redraws.
            Assert.Contains("totalvolumeSlider  slider:0.25\n  backVolumeSlider  slider:0.4", run.Screen);
            Assert.Contains("label_annnouceTitle  \"Welcome to the stand-in district\"", run.Screen);
            Assert.Contains("EmptyInfo  \"EmptyInfo\"", run.Screen);
            Assert.Contains("[server] recv changeCode {\"HeroUUID\":\"hero-aldren\",\"Code\":\"GIFT-2026\"}", run.Log);
            // The sent log carries the hero's saves; the server's 200 gets the success text.
            Assert.Contains("[server] http POST /log/send-local-log sdkUserName=", run.Log);
            Assert.Contains("label_message  \"LOCAL_TEXT_CS_652\"", run.Screen);
            // The announcement's confirm queues the activity popup, which is in the window table.
            Assert.DoesNotContain("No window EDActivityPopup", run.Log);
            Assert.Contains("[server] recv logout", run.Log);
            Assert.Contains("label_district  \"Stand-in district\"", run.Screen);
            Assert.DoesNotContain("exception", run.Log);

            var next = PlayerRun.Start("wait 1.5\nquit\n", null, dataDir);
            Assert.Contains("SDK language: Russian", next.Log);
        }

        [Fact]
        public void TheMailboxShowsTheServersMailsOpensOneAndTakesTheRewards()
        {
            var run = PlayerRun.Start(EnterHub + "click btn_settings\nclick btn_mail\nwait 1\nshow MailBoxPopup\nshow btn_mail\n" +
                "click MailColumn0\nclick OpenMailPopup/ReceiveButton\nshow OpenMailPopup\nclick OpenMailPopup/CloseButton\n" +
                "click MailColumn1\nshow OpenMailPopup\nclick OpenMailPopup/ReceiveButton\nwait 1\nshow MailColumn1\nshow btn_mail\nquit\n");

            // The window lists the server's mails (newest first) from the last: the received arena prize, then the gift.
            var box = run.Screen.Substring(run.Screen.IndexOf("MailBoxPopup"));
            Assert.True(box.IndexOf("Arena prize") < box.IndexOf("Maintenance gift"));
            Assert.Contains("haveNew  sprite:haveNew", run.Screen);
            // A received mail's popup stays open on receive and sends nothing.
            Assert.Contains("MainLabel  \"Your rank this week.\"", run.Screen);
            Assert.Contains("SenderLabel  \"GM\"", run.Screen);
            Assert.Equal(2, run.Log.Split("[server] recv receiveMail").Length);
            Assert.Contains("[server] recv receiveMail {\"HeroUUID\":\"hero-aldren\",\"MailID\":\"mail-1\"}", run.Log);
            var row = run.Screen.Substring(run.Screen.LastIndexOf("MailColumn1"));
            // The hub's mail badge stays while the starter kit waits.
            row = row.Substring(0, row.IndexOf("btn_mail"));
            Assert.Contains("AlreadyRec  sprite:AlreadyRec", row);
            Assert.DoesNotContain("haveNew", row);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void TheStarterKitsAttachmentsUnlockAndRaiseAGeniusAndRankUpItsPet()
        {
            var run = PlayerRun.Start(EnterHub + "click btn_settings\nclick btn_mail\nwait 1\nclick RecieveAllButton\nwait 1\n" +
                "click MailBoxPopup/CloseButton\nclick SettingPopup/btn_close\n" +
                "click btn_genius\nclick genius_1/btn_detail\nclick genius_1/btn_detail\nclick btn_generate\nshow GeniusGeneratePopup\n" +
                "click GeniusGeneratePopup/btn_close\nclick GeniusWindow/btn_close\n" +
                "click btn_pet\nclick btn_petCultivate\nclick detailPage_levelUp/btn_rankUp\nclick PetRankUpPopup/btn_rankUp\n" +
                "click PetRankUpPopup/btn_close\nshow PetCultivateWindow\nquit\n");

            Assert.Contains("[server] recv receiveMail {\"HeroUUID\":\"hero-aldren\",\"MailID\":\"mail-3\"}", run.Log);
            // Its 25 Flame fragments unlock Flame (10) and raise it to level 2 (10 more).
            Assert.Contains("label_title  \"Flame  Lv2\"", run.Screen);
            Assert.Contains("detail  \"5/10\"", run.Screen);
            // Its pet Ember is cultivated, and 5 of its 30 Ember fragments raise the rank.
            Assert.Contains("label_petName  \"Ember\"", run.Screen);
            Assert.Contains("label_rank  \"1\"", run.Screen);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void TakeAllAsksForEachMailAndAnEmptyMailboxSaysSo()
        {
            var world = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "world.json")));
            var reply = world["on"]["getMailList"][0]["data"];
            var mails = reply["MailList"].AsArray();
            mails[2]["IsReceived"] = false;
            var run = PlayerRun.Start(EnterHub + "click btn_settings\nclick btn_mail\nwait 1\nclick RecieveAllButton\nwait 1\nshow MailBoxScroll\nquit\n", world.ToJsonString());

            Assert.Contains("\"MailID\":\"mail-1\"}", run.Log);
            Assert.Contains("\"MailID\":\"mail-2\"}", run.Log);
            Assert.Equal(3, run.Screen.Split("AlreadyRec  sprite").Length - 1);

            reply["MailList"] = new JsonArray();
            var empty = PlayerRun.Start(EnterHub + "click btn_settings\nclick btn_mail\nwait 1\nshow MailBoxPopup\nquit\n", world.ToJsonString());
            Assert.Contains("EmptyInfo  \"EmptyInfo\"", empty.Screen);
            Assert.DoesNotContain("MailColumn", empty.Screen);
        }

        [Fact]
        public void ARedPackIsSentOnlyWithTheDiamondsItCosts()
        {
            var run = PlayerRun.Start(EnterHub + "click btn_redPack\nclick pack_m\nshow pack_m\nshow pack_s\nclick sendBtn\nshow NormalMessagePopup\nclick btn_no\n" +
                "click btn_redPack\nshow pack_s\ntype InputField hello all\nclick sendBtn\nwait 1\nshow RedPackSendPopup\nquit\n");

            // Aldren's 120 diamonds do not reach the middle pack's 300: the message, and no request.
            Assert.Contains("vip_label  \"LOCAL_TEXT_CS_521\"\n  outline  sprite:outline\npack_s", run.Screen);
            Assert.Contains("label_content  \"LOCAL_TEXT_CS_517\"", run.Screen);
            // Each opening starts on the small pack, which is sent and closes the popup.
            Assert.Contains("outline  sprite:outline", run.Screen.Substring(run.Screen.LastIndexOf("pack_s")));
            Assert.Contains("[server] recv sendRedPack {\"HeroUUID\":\"hero-aldren\",\"Content\":\"hello all\",\"TotalNum\":5,\"TotalDiamond\":100,\"RedPackType\":\"small\"}", run.Log);
            Assert.Equal(2, run.Log.Split("recv sendRedPack").Length);
            Assert.Contains("no such object: RedPackSendPopup", run.Screen);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void ARedPackInTheChatOpensAndGivesItsShareOnceThenTellsItIsOverOrTooCrowded()
        {
            const string Card = "click RedPackColumn0/ContentK/RedPackMsg(Clone)\nwait 1.7\nshow RedPackOpenPopup/bg\nclick RedPackOpenPopup/bg/closebtn\n";
            var run = PlayerRun.Start(EnterHub + "click btn_redPack\ntype InputField lucky\nclick sendBtn\nwait 1\nclick btn_friend\nclick btn_chat\n" +
                "click ChatColumn0/ContentK/RedPackMsg(Clone)\nwait 0.5\nshow RedPackOpenPopup\nwait 1.2\nshow RedPackOpenPopup/bg\n" +
                "click RedPackOpenPopup/bg/closebtn\nclick btn_redPackList\nshow RedPackCheckPopup\n" + Card + Card +
                "click RedPackCheckPopup/closebtn\nclick btn_redPackList\nshow RedPackCheckPopup\nclick RedPackCheckPopup/closebtn\nclick FriendsWindow/btn_close\nclick btn_store\nshow label_diamond\nquit\n");

            // The sent pack comes back as a chat line with its card; the card opens the pack, whose
            // popup plays its animation before it shows the pack and its takers.
            Assert.Contains("RedPackOpenPopup\n  redpocketSpine\n", run.Screen);
            var opens = run.Screen.Split("\nbg\n");
            Assert.Equal(4, opens.Length);
            Assert.Contains("getTag  sprite:getTag", opens[1]);
            Assert.Contains("getLabel  \"30\"", opens[1]);
            Assert.Contains("name  \"Cora\"\n      diamondNumLabel  \"40\"", opens[1]);
            // The room's red packs list the same line; opened again, it is over, then too crowded,
            // and the share is asked for once only.
            Assert.Contains("RedPackColumn0\n      SenderName  \"Aldren\"", run.Screen);
            Assert.Contains("RedPackMsg(Clone)\n          infolabel  \"LOCAL_TEXT_CS_90\"", run.Screen);
            Assert.Contains("overLabel", opens[2]);
            Assert.DoesNotContain("getTag", opens[2]);
            Assert.Contains("timeZeroLabel", opens[3]);
            // Opened again, the list's reused row holds the one card of its line.
            var reopened = run.Screen.Substring(run.Screen.LastIndexOf("RedPackCheckPopup"));
            Assert.Equal(2, reopened.Split("RedPackMsg(Clone)").Length);
            Assert.Contains("[server] recv getRedPackDiamond {\"HeroUUID\":\"hero-aldren\",\"RedPackID\":\"pack-1\",\"DiamondCount\":30}", run.Log);
            Assert.Equal(1, run.Log.Split("recv getRedPackDiamond").Length - 1);
            // 120 less the 100 sent, plus the 30 taken.
            Assert.Contains("label_diamond  \"50\"", run.Screen);
            Assert.DoesNotContain("exception", run.Log);
        }
    }
}
