/*
 * Plays scripted sessions of the friends and chat screens through PlayerRun and checks what they
 * print and log, and also unit-tests friend sorting and chat-line layout. The script tests pass
 * command lines (wait, click, type, show, quit) and sometimes a changed world, then split the
 * screen dump on a window name to compare the states before and after. ChatLayoutTests and
 * AccountDetailTests share the running game from GameFixture instead of starting one.
 * AccountDetailTests changes the shared hero and pet state, so it saves that state first and
 * restores it in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using FensaVel.UI;
using IxdeZo;
using IxdeZo.Data;
using IxdeZo.UI;
using Xunit;

namespace Game.Tests
{
    public class FriendsTests
    {
        /// <summary>
        /// Common script prefix: start, enter with the first hero, then open the friends window.
        /// The waits give the world's replies time to arrive before the next command; tests append
        /// their own steps to it.
        /// </summary>
        private const string EnterAndOpenFriends = "wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\nclick btn_friend\nwait 0.3\n";

        [Fact]
        public void FriendsSendAndTakeCoinsAskAndAnswerRequestsAndDelete()
        {
            // The Replace puts "show CastleWindow" just before the friends window opens, so the
            // hub is dumped once before the friend actions and once more after the final
            // btn_close.
            var run = PlayerRun.Start(EnterAndOpenFriends.Replace("click btn_friend", "show CastleWindow\nclick btn_friend") +
                "show FriendsWindow/FriendListPage\nclick FriendInfoItem0/btn_send\nclick FriendInfoItem0/btn_get\nwait 0.3\n" +
                "show FriendsWindow/FriendListPage/content\nclick FriendInfoItem0\nwait 0.3\nshow CommonHeroInfoPopup\nclick CommonHeroInfoPopup/btn_close\n" +
                "click btn_addFriend\nclick FriendSendItem0/btn_add\nwait 0.3\nshow FriendsWindow/AddFriendPage/content\n" +
                "type AddFriendPage/input hero-aldren\nclick AddFriendPage/btn_search\nwait 0.3\nclick FriendSendItem0/btn_add\nshow ShortPopUpWindow\n" +
                "type AddFriendPage/input hero-brann\nclick AddFriendPage/btn_search\nwait 0.3\nclick FriendSendItem0/btn_add\nshow ShortPopUpWindow\n" +
                "click btn_applyFriend\nshow FriendsWindow/ApplyFriendPage\nclick FriendApplyItem0/btn_agree\nwait 0.3\n" +
                "click FriendApplyItem0/btn_ignore\nwait 0.3\nshow FriendsWindow/ApplyFriendPage\nclick btn_fbFriend\nshow FriendsWindow/FbFriendPage\n" +
                "click btn_friendList\nclick FriendListPage/btn_delete\nclick FriendInfoItem0/btn_delete\nclick FriendListPage/btn_confirmDelete\nwait 0.3\n" +
                "show FriendsWindow/FriendListPage\nclick btn_close\nshow CastleWindow\nquit\n");

            // The hub's friend badge: a request waits and a coin is there to take; after both, none.
            var hubs = run.Screen.Split("CastleWindow\n");
            // hubs[1] is the hub dumped before the friends window opened and hubs[2] the one after
            // it closed. The regex allows any indentation before haveNew under btn_friend.
            Assert.Matches("btn_friend\n *haveNew", hubs[1]);
            Assert.DoesNotMatch("btn_friend\n *haveNew", hubs[2]);
            // screens[1] is the list dumped before the coin and delete steps, and screens[2] is
            // the list dumped after the confirmed deletion.
            var screens = run.Screen.Split("FriendListPage\n");
            Assert.Contains("label_friendNum  \"1/50\"", screens[1]);
            Assert.Contains("HeroName  \"Brann Lv14\"", screens[1]);
            // Sent and taken: the row shows both as done. A tap on the row shows the player.
            Assert.Contains("btn_haveSend", run.Screen);
            Assert.Contains("btn_haveGet", run.Screen);
            // The coin is taken from Brann on behalf of the current hero, Aldren, so both ids
            // appear in the request.
            Assert.Contains("[server] recv receiveFriendCoin {\"HeroUUID\":\"hero-brann\",\"myUUID\":\"hero-aldren\"}", run.Log);
            Assert.Contains("CommonHeroInfoPopup\n  headIcon  sprite:ding_2_2", run.Screen);
            // A recommended player is asked once; the searched hero itself and a friend are refused.
            Assert.Contains("[server] recv sendFriendRequest {\"myUUID\":\"hero-aldren\",\"heroUUIDList\":[{\"HeroUUID\":\"hero-dain\"}]}", run.Log);
            Assert.Contains("btn_isApply", run.Screen);
            Assert.Contains("[server] recv searchFriend {\"HeroUUID\":\"hero-aldren\"}", run.Log);
            // Searching for the hero's own id and then for an existing friend's id each ends in a
            // refusal popup, and each refusal has its own message key.
            Assert.Contains("label_message  \"LOCAL_TEXT_CS_274\"", run.Screen);
            Assert.Contains("label_message  \"LOCAL_TEXT_CS_87\"", run.Screen);
            // Split gives one more piece than there are matches. A count of one shows that the two
            // refused adds never sent a request.
            Assert.Equal(1, run.Log.Split("recv sendFriendRequest").Length - 1);
            // Cora's request is accepted, Finn's ignored.
            Assert.Contains("label_totalApplyNum  \"2\"", run.Screen);
            Assert.Contains("[server] recv addFriend {\"myUUID\":\"hero-aldren\",\"targetUUID\":\"hero-cora\",\"friendRequestId\":\"req-cora\"}", run.Log);
            Assert.Contains("[server] recv ignoreFriend {\"myUUID\":\"hero-aldren\",\"friendRequestId\":\"req-finn\"}", run.Log);
            // The pending count drops from 2 to 0 once both requests have been answered.
            Assert.Contains("label_totalApplyNum  \"0\"", run.Screen);
            // No social-network SDK on this platform: the page stays empty.
            Assert.Contains("FbFriendPage\n  btn_back\n  emptyPage", run.Screen);
            // Brann, chosen for deletion, leaves; Cora stays (the world's reply names her by her id).
            Assert.Contains("[server] recv deleteFriend {\"myUUID\":\"hero-aldren\",\"heroUUIDList\":[{\"HeroUUID\":\"hero-brann\"}]}", run.Log);
            Assert.Contains("label_friendNum  \"1/50\"", screens[2]);
            Assert.Contains("HeroName  \"hero-cora Lv10\"", screens[2]);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void TheRepliesAddDeleteAndMarkThePlayerAskedFor()
        {
            var run = PlayerRun.Start(EnterAndOpenFriends +
                "click btn_applyFriend\nclick FriendApplyItem1/btn_agree\nwait 0.3\nclick btn_friendList\nshow FriendsWindow/FriendListPage/content\n" +
                "click FriendListPage/btn_delete\nclick FriendInfoItem1/btn_delete\nclick FriendListPage/btn_confirmDelete\nwait 0.3\n" +
                "show FriendsWindow/FriendListPage/content\nclick btn_addFriend\nclick btn_change\nwait 0.3\nclick FriendSendItem0/btn_add\nwait 0.3\n" +
                "show FriendsWindow/AddFriendPage/content\nquit\n");

            // Finn's request is accepted: Finn (by his id) joins Brann, and deleting Finn leaves Brann.
            var lists = run.Screen.Split("content\n");
            Assert.Contains("HeroName  \"hero-finn Lv10\"", lists[1]);
            Assert.Contains("HeroName  \"Brann Lv14\"", lists[2]);
            Assert.DoesNotContain("hero-finn", lists[2]);
            // The request goes to Eira, the recommended player after the change, and marks her row.
            Assert.Contains("[server] recv sendFriendRequest {\"myUUID\":\"hero-aldren\",\"heroUUIDList\":[{\"HeroUUID\":\"hero-eira\"}]}", run.Log);
            // The pattern skips the row's other indented lines between Eira's name and the applied
            // mark.
            Assert.Matches("HeroName  \"Eira Lv9\"(\n .*)*\n +btn_isApply", lists[3]);
            Assert.DoesNotContain("exception", run.Log);
        }

        /// <summary>
        /// The world's searchFriend reply is changed to a failure, and the PvP window is opened
        /// next. The PvP window must still show its challenge count, so the failed search must not
        /// take over that later reply.
        /// </summary>
        [Fact]
        public void AFailedSearchLeavesNoHandlerForTheNextReply()
        {
            // Loads the default world from the test output folder and edits it as JSON before
            // passing it to the run.
            var world = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "world.json")));
            world["on"]["searchFriend"]["data"] = new JsonObject { ["isSuccess"] = false, ["error"] = "No such hero" };
            var run = PlayerRun.Start(EnterAndOpenFriends + "click btn_addFriend\ntype AddFriendPage/input nobody\nclick AddFriendPage/btn_search\nwait 0.3\n" +
                "show ShortPopUpWindow\nclick btn_close\nclick btn_pvp\nwait 0.5\nshow PvpWindow/btn_challengeTimes\nquit\n", world.ToJsonString());

            // The next reply, not a friend's, opens its window.
            Assert.Contains("label_message  \"No such hero\"", run.Screen);
            Assert.Contains("label_time  \"5\"", run.Screen);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void ChatSendsALineWithAnEmotionShowsTheRoomsLinesAndBlacksASender()
        {
            var run = PlayerRun.Start(EnterAndOpenFriends +
                "click btn_chat\ntype ChatPage/chatInput hi all\nclick emotion_smile\nclick ChatPage/btn_send\nwait 0.3\n" +
                "show FriendsWindow/ChatPage/chatContent\nclick ChatColumn1/SenderName\nshow ChatterInfoPopup\n" +
                "click ChatterInfoPopup/btn_black\nclick ChatterInfoPopup/btn_close\nshow FriendsWindow/ChatPage/chatContent\n" +
                "type ChatPage/chatInput /smile/smile/smile/smile/smile/smile\nclick ChatPage/btn_send\nshow ShortPopUpWindow\nquit\n");

            // Clicking the smile emotion appends "/smile" to the typed text, so the sent content
            // is "hi all/smile".
            Assert.Contains("[server] recv sendChatMessage {\"SenderUUID\":\"hero-aldren\",\"SenderName\":\"Aldren\",\"Privilege\":0," +
                "\"HeroType\":\"Knight\",\"Content\":\"hi all/smile\"", run.Log);
            // lists[1] is the chat before Cora is blacked and lists[2] is the chat after.
            var lists = run.Screen.Split("chatContent\n");
            // The own line and Cora's, each with its emotion laid out beside the text.
            Assert.Contains("SenderName  \"Aldren\"", lists[1]);
            Assert.Contains("labelPrefeb(Clone)  \"hi all\"", lists[1]);
            Assert.Contains("SenderName  \"Cora\"", lists[1]);
            Assert.Contains("smile(Clone)  sprite:smile", lists[1]);
            Assert.Contains("ChatterInfoPopup\n  headIcon  sprite:ding_2_3", run.Screen);
            Assert.Contains("label_name  \"Cora\"", run.Screen);
            Assert.DoesNotContain("Cora", lists[2]);
            // More than five emotions in a line are refused and not sent.
            Assert.Contains("label_message  \"LOCAL_TEXT_CS_503\"", run.Screen);
            // The six-emotion line is refused before it is sent, so the log holds only the first
            // line's send.
            Assert.Equal(1, run.Log.Split("recv sendChatMessage").Length - 1);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void FriendsSortByCoinToTakeThenLikabilityThenPower()
        {
            // The entries are listed out of order so that each sort key decides at least one place
            // in the result.
            var friends = new List<FriendInfo>
            {
                new FriendInfo { UUID = "none", ReceiveState = ReceiveState.NotAvailable, Likability = 90, Power = 900 },
                new FriendInfo { UUID = "taken", ReceiveState = ReceiveState.Received, Likability = 1, Power = 1 },
                new FriendInfo { UUID = "weak", ReceiveState = ReceiveState.Available, Likability = 5, Power = 100 },
                new FriendInfo { UUID = "strong", ReceiveState = ReceiveState.Available, Likability = 5, Power = 500 },
                new FriendInfo { UUID = "liked", ReceiveState = ReceiveState.Available, Likability = 8, Power = 50 },
            };

            friends.Sort(new BaseFriendsItem.FriendComparer());

            // The receive state decides first, even when likability disagrees: "none" (likability
            // 90) still comes last. Among the Available entries, higher likability wins (8 before
            // 5), and on a tie higher power wins (500 before 100).
            Assert.Equal(new[] { "liked", "strong", "weak", "taken", "none" }, friends.ConvertAll(f => f.UUID));
        }
    }

    /// <summary>
    /// Classes in the "game" collection share one GameFixture, the single running game, and xUnit
    /// does not run them in parallel.
    /// </summary>
    [Collection("game")]
    public class ChatLayoutTests
    {
        private readonly GameFixture _game;

        public ChatLayoutTests(GameFixture game)
        {
            _game = game;
        }

        [Fact]
        public void AChatLineWrapsItsTextAndEmotionsIntoLinesOfTheLabelsWidth()
        {
            // A bare label on a new GameObject inside the running game. Width and font size set
            // the room that the layout fills.
            var label = new UnityEngine.GameObject("line").AddComponent<UIEmotionLabel>();
            label.width = 100;
            label.fontSize = 24;

            // 16 letters take 96 of the 100 (12 each at half scale): the emotion (30 wide) goes to
            // the next line, which is as high as the emotion.
            label.text = "abcdefghijklmnop/smile";
            label.ShowEmotionLabel();
            Assert.Equal(2, label.TotalLineCount);
            Assert.Equal(26 + 32, label.TotalHeight);
            Assert.Equal(100, label.TotalWidth);
            var emotion = label.transform.Find("smile(Clone)");
            // x is half of the emotion's 30 width, and y equals the two lines' total height of 58
            // below the top.
            Assert.Equal(new UnityEngine.Vector3(15, -58, 0), emotion.localPosition);

            // One line: as wide as its text.
            var shortLine = new UnityEngine.GameObject("short").AddComponent<UIEmotionLabel>();
            shortLine.width = 100;
            shortLine.fontSize = 24;
            shortLine.text = "abc";
            shortLine.ShowEmotionLabel();
            Assert.Equal(1, shortLine.TotalLineCount);
            // Three letters at 6 each give 18. A single line is only as wide as its content, not
            // the 100 of the label.
            Assert.Equal(18, shortLine.TotalWidth);

            // Text wider than the line breaks where less than a character's room (24) is left:
            // 13 letters (78) on the first line, the other 7 (42) on the next.
            var longLine = new UnityEngine.GameObject("long").AddComponent<UIEmotionLabel>();
            longLine.width = 100;
            longLine.fontSize = 24;
            longLine.text = "abcdefghijklmnopqrst";
            longLine.ShowEmotionLabel();
            Assert.Equal(2, longLine.TotalLineCount);
            var pieces = longLine.gameObject.GetComponentsInChildren<UILabel>();
            Assert.Contains(pieces, piece => piece.text == "abcdefghijklm" && piece.transform.localPosition.y == -26);
            // Each line is 26 high, so the first piece sits at -26 and the second at -52.
            Assert.Contains(pieces, piece => piece.text == "nopqrst" && piece.transform.localPosition.y == -52);

            // Laid out again with other text, the label keeps only the new pieces.
            longLine.text = "xyz";
            longLine.ShowEmotionLabel();
            // Lets a frame run, because pieces removed by the second layout are destroyed only at
            // the end of a Unity frame.
            _game.Session.RunFrames(0f);
            pieces = longLine.gameObject.GetComponentsInChildren<UILabel>();
            // GetComponentsInChildren also returns the component on the object itself, so the
            // label whose own text is "xyz" is excluded from the check.
            Assert.Contains(pieces, piece => piece != longLine && piece.text == "xyz");
            Assert.DoesNotContain(pieces, piece => piece.text == "nopqrst");
        }
    }

    /// <summary>
    /// Changes the shared hero's slots, pets and dungeon progress to fixed values. Every change is
    /// undone in finally so that later tests in the collection see the fixture's state.
    /// </summary>
    [Collection("game")]
    public class AccountDetailTests
    {
        private readonly GameFixture _game;

        public AccountDetailTests(GameFixture game)
        {
            _game = game;
        }

        [Fact]
        public void TheAccountDetailShowsTheHerosFriendsGeniusSlotsPetsAndFarthestDungeon()
        {
            HeroInfo hero = User.Me.CurHero;
            // Saved copies of the dictionaries. The genius slots are put back by reassigning the
            // whole dictionary, and the pet slots by refilling the same instance.
            var slots = new Dictionary<int, GeniusInfo>(hero.GeniusSlotInfo);
            var pets = new Dictionary<int, PetInfo>(PetManager.Instance.CurrentPetSlot);
            int dungeon = hero.DungeonPassList[1];
            GeniusInfo genius = GeniusManager.Instance.GetGeniusInfoById(2).GetCopy();
            // Level 3 is the value the genius panel's label_level must show.
            genius.CurLevel = 3;
            hero.GeniusSlotInfo[1] = genius;
            // A null second slot yields the EmptyGenius entry that the pattern expects right after
            // the filled slot.
            hero.GeniusSlotInfo[2] = null;
            PetManager.Instance.CurrentPetSlot[1] = PetManager.Instance.AllPetList.Values.First();
            hero.DungeonPassList[1] = 2;
            try
            {
                // The hub is opened directly so that the btn_friend click has a window to find.
                MMUIManager.Instance.OpenWindow("CastleWindow");
                _game.Command("click btn_friend");
                _game.Command("click FriendsWindow/btn_account");
                var detail = _game.Command("show AccountDetailPopup");

                // The account detail counts friends out of 100, while the friend list page shows
                // out of 50.
                Assert.Contains("label_friendInfo  \"" + FriendsManager.Instance.FriendsList.Count + "/100\"", detail);
                Assert.Contains("label_nameTitle  \"" + hero.UserHeroName + "\"", detail);
                // The first level of the first dungeon is passed.
                Assert.Contains("label_dungeonInfo  \"Ogre den\"", detail);
                Assert.Matches("geniusPanel\n +HeroInfoGenius\\(Clone\\).*\n +frame.*\n +label_level  \"3\"\n +EmptyGenius\\(Clone\\)", detail);
                Assert.Matches("Pet1\n +icon  sprite:\\S+\n +label_level  \"1\"\n +Pet2\n", detail);
                _game.Command("click AccountDetailPopup/closeButton");
                // The close button must remove the popup entirely, not merely hide it.
                Assert.False(MMUIManager.Instance.IsWindowOpen("AccountDetailPopup"));
            }
            finally
            {
                hero.GeniusSlotInfo = slots;
                PetManager.Instance.CurrentPetSlot.Clear();
                foreach (var slot in pets)
                {
                    PetManager.Instance.CurrentPetSlot[slot.Key] = slot.Value;
                }
                hero.DungeonPassList[1] = dungeon;
                // Closing the friends window means the next test in the collection does not start
                // with it open.
                MMUIManager.Instance.CloseWindow("FriendsWindow");
            }
        }
    }
}
