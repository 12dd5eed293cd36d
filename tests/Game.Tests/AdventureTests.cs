/*
 * Drives the adventure board of the shared game through text commands sent to the fixture and
 * checks the position on the board, the throws left, the diamonds, the cached events, the dragon
 * balls and the popups that open. Before each test the constructor opens the hub window, resets
 * the adventure data, sets the hero's diamonds to 1000 and opens the adventure window. Dispose
 * puts the diamonds back afterwards. AdventurePlayerTests instead launches whole player runs that
 * keep one data folder across starts, and reads the saved dragon balls straight out of that
 * folder's PlayerPrefs.json.
 */
using System.IO;
using System.Text.Json;
using IxdeZo;
using IxdeZo.Data;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel with each other, so these tests and the
    /// other "game" classes take turns on the one game. xUnit builds a new instance for each test
    /// and calls Dispose after it, so the constructor's setup and Dispose's restore bracket every
    /// test.
    /// </summary>
    [Collection("game")]
    public class AdventureTests : System.IDisposable
    {
        private readonly GameFixture _game;
        /// <summary>
        /// Holds the hero's diamonds from before the constructor overwrites them with 1000, so
        /// Dispose can restore them.
        /// </summary>
        private readonly int _diamond;

        public AdventureTests(GameFixture game)
        {
            _game = game;
            _diamond = User.Me.CurHero.Diamond;
            FensaVel.UI.MMUIManager.Instance.OpenWindow("CastleWindow");
            // Every test below assumes the state this call leaves: the board at grid 1 with ten
            // throws left. For example, dice face 2 lands on grid 3, and one throw leaves 9.
            AdventureManager.Instance.InitNewHeroData();
            // With 1000 diamonds, the special dice and the purchases the tests make can be paid
            // for, and the costs can be read off exact counts.
            User.Me.CurHero.Diamond = 1000;
            // Opens the adventure window from the hub; every command in the tests below clicks
            // inside it.
            _game.Command("click btn_adventure");
        }

        public void Dispose()
        {
            // The shared hero's diamonds are read by other tests.
            User.Me.CurHero.Diamond = _diamond;
        }

        [Fact]
        public void TheSpecialDiceWalksToAFightAQuestionAndAMerchantAndEachPaysItsReward()
        {
            // The special dice lets the test pick the face, so the landing grid is fixed. The wait
            // of 3 seconds lets the walk finish.
            _game.Command("click btn_speDice");
            _game.Command("click Special/dice2");
            _game.Command("wait 3");
            // Grid 3 is a fight: the throw is spent, the dice paid, the event waits in its popup.
            Assert.Equal(3, AdventureManager.Instance.CurGridId);
            // Ten throws minus the one just used gives 9. The diamonds drop by 30, from 1000 to
            // 970, which is the price of the special dice.
            Assert.Equal(9, AdventureManager.Instance.LeftThrowTime);
            Assert.Equal(970, User.Me.CurHero.Diamond);
            Assert.Contains("btn_fight", _game.Command("show AdvFightPopup"));
            HeroInfo hero = User.Me.CurHero;
            PetInfo pet = PetManager.Instance.AllPetList[1];
            // Takes a snapshot of five counters in a fixed order: gold cut to int, diamonds,
            // genius 1 fragments, fragments of pet 1 in AllPetList, and the count of item 1. The
            // rows of the win table below use the same order.
            int[] Owned() => new[] { (int)hero.Gold, hero.Diamond, hero.GeniusFragList[1], PetManager.Instance.PetFragDic[pet], ItemManager.Instance.GetItemNumById(1) };
            int[] before = Owned();
            // The after snapshot is taken straight after the click, before any wait, so the reward
            // is counted as it is paid on the click.
            _game.Command("click btn_autoWin");
            int[] after = Owned();
            // In the check below, any gold gain is folded to 500 or 0, so that smaller amounts of
            // gold from the hub's stage fight do not spoil the match. The diamond change gets 20
            // added back to cancel the price of the bought win. For example, a 10-diamond prize
            // reads 10 - 20 + 20 = 10 and matches the second row.
            _game.Command("wait 2.5");
            // The bought win (20 diamonds) pays from the win table (500 gold, 10 diamonds, two fragments of
            // genius 1 or of pet 1, or an item 1; the lose table pays 100 gold) and ends the event.
            Assert.Contains(new[] { after[0] - before[0] >= 500 ? 500 : 0, after[1] - before[1] + 20, after[2] - before[2], after[3] - before[3], after[4] - before[4] },
                new[] { new[] { 500, 0, 0, 0, 0 }, new[] { 0, 10, 0, 0, 0 }, new[] { 0, 0, 2, 0, 0 }, new[] { 0, 0, 0, 2, 0 }, new[] { 0, 0, 0, 0, 1 } });
            Assert.Empty(AdventureManager.Instance.CachedEventList);
            Assert.DoesNotContain("btn_fight", _game.Command("show AdvFightPopup"));

            // Face 1 moves the hero from grid 3 to grid 4, where the question popup opens.
            _game.Command("click btn_speDice");
            _game.Command("click Special/dice1");
            _game.Command("wait 2.5");
            Assert.Contains("label_question  \"Which way does the sun rise?\"", _game.Command("show QuestionPopup"));
            // Takes a snapshot of the gold before answering, to measure what the lose table pays.
            float gold = User.Me.CurHero.Gold;
            // A wrong answer pays the lose table (100 gold; the hub's stage fight may pay more).
            _game.Command("click ans_b");
            // The popup first marks the answer as wrong. The wait of 2 seconds then lets it pay
            // and close.
            Assert.Contains("ans_wrong", _game.Command("show QuestionPopup"));
            _game.Command("wait 2");
            Assert.True(User.Me.CurHero.Gold >= gold + 100);
            Assert.DoesNotContain("label_question", _game.Command("show QuestionPopup"));

            // Face 1 once more reaches grid 5, the merchant. Clicking btn_rob settles that event,
            // so nothing stays cached.
            _game.Command("click btn_speDice");
            _game.Command("click Special/dice1");
            _game.Command("wait 2.5");
            _game.Command("click btn_rob");
            Assert.Equal(5, AdventureManager.Instance.CurGridId);
            Assert.Empty(AdventureManager.Instance.CachedEventList);
        }

        [Fact]
        public void SingleAndTenThrowsWalkTheirDiceAndTheTenRewardPopupListsTheEvents()
        {
            // A single throw with a random face. Its result is read back below, not guessed.
            _game.Command("click btn_diceOnce");
            _game.Command("wait 2");
            int dice = AdventureManager.Instance.CachedSingleResult.DiceNum;
            // The start is grid 1, so a throw of 4 must leave the hero on grid 5.
            Assert.Equal(1 + dice, AdventureManager.Instance.CurGridId);
            _game.Command("click walkingMask/jump");
            // The landing event's popups are closed directly, without being answered, so an event
            // can stay waiting in CachedEventList. The branch below depends on that.
            FensaVel.UI.MMUIManager.Instance.CloseWindow("AdvFightPopup");
            FensaVel.UI.MMUIManager.Instance.CloseWindow("QuestionPopup");
            FensaVel.UI.MMUIManager.Instance.CloseWindow("AdvBusinessPopup");
            int events = AdventureManager.Instance.CachedEventList.Count;

            // With an event waiting, a throw asks first; the event left behind then costs diamonds.
            if (events > 0)
            {
                _game.Command("click btn_diceTence");
                // btn_yes confirms the prompt that a waiting event raises before the throw goes
                // ahead.
                _game.Command("click btn_yes");
            }
            else
            {
                _game.Command("click btn_diceTence");
            }
            _game.Command("wait 3");
            // Ten throws remain before the single throw, so LeftThrowTime must be 9 minus the
            // number of results in the ten throw. A list of 9 results leaves 0, and a list of 6
            // leaves 3.
            Assert.Equal(10 - 1 - AdventureManager.Instance.CachedTenResultList.Count, AdventureManager.Instance.LeftThrowTime);
            int walked = 0;
            foreach (ThrowResult result in AdventureManager.Instance.CachedTenResultList)
            {
                walked += result.DiceNum;
            }
            // Adds every DiceNum of the ten-throw results to the start grid and the single throw.
            // For example, 1 + 3 + 20 = grid 24.
            Assert.Equal(1 + dice + walked, AdventureManager.Instance.CurGridId);
            _game.Command("click walkingMask/jump");
            string popup = _game.Command("show AdvTenRewardPopup");
            Assert.Contains("btn_close", popup);
            // The popup lists an event1 entry exactly when events are still cached, and not
            // otherwise.
            Assert.Equal(AdventureManager.Instance.CachedEventList.Count > 0, popup.Contains("event1"));
            // The day's tenth throw brings a dragon ball.
            Assert.Equal(1, AdventureManager.Instance.DragonBallNum);
        }

        [Fact]
        public void TenDiceThrownAgainMidThrowCallBackOnceAtTheEndOfTheSecond()
        {
            // Looks up the dice animator by its object name anywhere under the open adventure
            // window, so the test can call it without going through the buttons.
            var dice = FensaVel.UI.MMUIHelper.FindDeepChild<IxdeZo.UI.DiceAniController>(
                FensaVel.UI.MMUIManager.Instance.AllUIWindowInfo["AdventureWindow"].Window.gameObject, "diceAniController");
            int calls = 0;
            // The first ten-throw animation runs with no callback. The second one starts 1.5
            // seconds into it.
            dice.PerformTenAni(new[] { 1, 2 }, null);
            _game.Command("wait 1.5");
            // The second call starts at 1.5 seconds and so should end at 4 seconds. Its callback
            // counts how many times it fires.
            dice.PerformTenAni(new[] { 3, 4 }, () => calls++);
            // The first throw's 2.5 s are over, the second's not.
            _game.Command("wait 1.5");
            // At 3 seconds nothing has fired, so the first animation's end did not run the second
            // animation's callback.
            Assert.Equal(0, calls);
            _game.Command("wait 1.5");
            // At 4.5 seconds the second animation is over and its callback has fired exactly once.
            Assert.Equal(1, calls);
        }

        [Fact]
        public void WithNoThrowsLeftTheDiceAreBoughtBackAndAShortPurseIsRefused()
        {
            // With no throws left and 10 diamonds, the throw button opens the purchase popup
            // instead of throwing.
            AdventureManager.Instance.LeftThrowTime = 0;
            User.Me.CurHero.Diamond = 10;
            _game.Command("click btn_diceOnce");
            _game.Command("click NormalPurchasePopup/btn_purchase");
            // The purse is refused: the short popup shows LOCAL_TEXT_CS_437 and no throws are
            // added.
            Assert.Contains("LOCAL_TEXT_CS_437", _game.Command("show ShortPopUpWindow"));
            Assert.Equal(0, AdventureManager.Instance.LeftThrowTime);

            User.Me.CurHero.Diamond = 100;
            _game.Command("click NormalPurchasePopup/btn_purchase");
            Assert.Equal(10, AdventureManager.Instance.LeftThrowTime);
            // 100 - 50 = 50 diamonds, so ten throws cost 50. The label shows the refill as 10/10.
            Assert.Equal(50, User.Me.CurHero.Diamond);
            Assert.Contains("label_times  \"10/10\"", _game.Command("show AdventureWindow/label_times"));
        }

        [Fact]
        public void TheTotemSquareOpensItsTotemOnceAndCheckTotemListsTheTotems()
        {
            // Face 6 takes the hero from grid 1 to grid 7, and face 1 then takes it on to grid 8.
            _game.Command("click btn_speDice");
            _game.Command("click Special/dice6");
            _game.Command("wait 2");
            _game.Command("click walkingMask/jump");
            _game.Command("click btn_speDice");
            _game.Command("click Special/dice1");
            _game.Command("wait 2");
            _game.Command("click walkingMask/jump");
            // Grid 8 is the totem of life: its popup opens and the event is done.
            Assert.Equal(8, AdventureManager.Instance.CurGridId);
            Assert.Contains("label_name  \"Totem of life\"", _game.Command("show TotemPopup"));
            Assert.Empty(AdventureManager.Instance.CachedEventList);
            _game.Command("click TotemPopup/btn_close");

            _game.Command("click btn_checkTotem");
            // The check popup names the totem with its level, in the first entry, totem0.
            Assert.Contains("label_name  \"Totem of life  Lv.", _game.Command("show AdvCheckTotemPopup/totem0"));
            _game.Command("click AdvCheckTotemPopup/btn_close");
            // Once closed, the check popup no longer shows its totem list.
            Assert.DoesNotContain("totem0", _game.Command("show AdvCheckTotemPopup"));
        }

        [Fact]
        public void ThePetOfATotemSquareIsChanged()
        {
            TotemInfo totem = TotemManager.Instance.TotemList[0];
            // Empties slot 1 of the first totem, so its popup shows the add-pet button clicked
            // below.
            totem.ChangePet(1, null);
            PetInfo pet = PetManager.Instance.AllPetList[2];
            // Gives the hero pet 2, so that the change list has this pet to load.
            PetManager.Instance.GainPet(2);
            // Putting the hero on grid 7 means face 1 lands on grid 8, the totem square.
            AdventureManager.Instance.CurGridId = 7;
            _game.Command("click btn_speDice");
            _game.Command("click Special/dice1");
            _game.Command("wait 2");
            _game.Command("click walkingMask/jump");
            _game.Command("click TotemPopup/totemPet1/empty/addPet");
            // The list item's name is built from the pet's index in the hero's pet list. For
            // example, index 3 gives AdvChangePetItem3.
            _game.Command("click AdvChangePetItem" + User.Me.CurHero.MyPetInfoList.IndexOf(pet) + "/btn_loadOrUnload");
            // The slot holds the very same PetInfo instance, not a copy.
            Assert.Same(pet, totem.InsidePetList[1]);
            Assert.Contains("full", _game.Command("show TotemPopup/totemPet1"));
            // The pet now heads the list; a second click takes it out of the slot again.
            _game.Command("click AdvChangePetItem0/btn_loadOrUnload");
            Assert.Null(totem.InsidePetList[1]);
            _game.Command("click AdvChangePetPopup/btn_close");
            _game.Command("click TotemPopup/btn_close");
        }

        [Fact]
        public void SevenDragonBallsMakeAWishAndTheRulePageOpensAndCloses()
        {
            // Clicking the ball before seven are collected only shows the short popup with
            // LOCAL_TEXT_CS_482.
            _game.Command("click rightBall");
            Assert.Contains("LOCAL_TEXT_CS_482", _game.Command("show ShortPopUpWindow"));
            AdventureManager.Instance.DragonBallNum = 7;
            float gold = User.Me.CurHero.Gold;
            _game.Command("click rightBall");
            _game.Command("click wish_gold");
            _game.Command("wait 0.5");
            // The check uses at least 500, because the hub's stage fight may pay gold during the
            // wait.
            Assert.True(User.Me.CurHero.Gold >= gold + 500);
            // Making the wish uses up all seven balls.
            Assert.Equal(0, AdventureManager.Instance.DragonBallNum);

            _game.Command("click btn_rule");
            // The rule page's confirm button shows while the page is open and is gone once it is
            // clicked.
            Assert.Contains("btn_confirm", _game.Command("show AdventureWindow/rulePage"));
            _game.Command("click rulePage/btn_confirm");
            Assert.DoesNotContain("btn_confirm", _game.Command("show AdventureWindow/rulePage"));
        }
    }

    /// <summary>The adventure from the Player's start, several starts on one data folder with the default world.</summary>
    public class AdventurePlayerTests
    {
        /// <summary>
        /// Waits for the start screen, starts the game and picks the first hero. Every run below
        /// begins this way.
        /// </summary>
        private const string Enter = "wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\n";
        // A second ten throws the day's rest when the map ended first; with none left it only opens the purchase.
        private const string TheDaysThrows = "click btn_adventure\nclick btn_diceTence\nclick btn_yes\nwait 3\nclick walkingMask/jump\n" +
            "click btn_diceTence\nclick btn_yes\nwait 3\nclick walkingMask/jump\n";

        /// <summary>
        /// PlayerPrefs.json keeps the adventure data as a JSON string under the hero's key, so that
        /// string is parsed a second time to read DragonBallNum. A missing key makes GetProperty
        /// throw, which fails the test.
        /// </summary>
        private static int SavedDragonBalls(string dataDir)
        {
            var prefs = JsonDocument.Parse(File.ReadAllText(Path.Combine(dataDir, "PlayerPrefs.json")));
            var adventure = JsonDocument.Parse(prefs.RootElement.GetProperty("hero-aldren_AdventureData").GetString());
            return adventure.RootElement.GetProperty("DragonBallNum").GetInt32();
        }

        [Fact]
        public void WhatTheHeroSavedIsReadBackAtTheNextStart()
        {
            // A fresh folder is used, so the runs below see only each other's saves.
            var dataDir = PlayerRun.NewDataDir();
            // The first run claims all mail, throws ten once and quits. That saves both the
            // claimed items and the adventure data.
            PlayerRun.Start(Enter + "click btn_settings\nclick btn_mail\nwait 1\nclick RecieveAllButton\nwait 1\nclick MailBoxPopup/CloseButton\n" +
                "click SettingPopup/btn_close\nclick btn_adventure\nclick btn_diceTence\nwait 3\nquit\n", null, dataDir);

            // The second run starts on the same folder and shows the bag's item page, so what it
            // lists comes from the save.
            var again = PlayerRun.Start(Enter + "click btn_bag\nclick btn_Item\nshow BagWindow/itemPage\nquit\n", null, dataDir);
            // The kit's choose box is still in the bag, and the first day's dragon ball in the save.
            Assert.Contains("sprite:60", again.Screen);
            Assert.Equal(1, SavedDragonBalls(dataDir));
        }

        [Fact]
        public void EachStartsTenthThrowBringsABallAndSevenMakeAWish()
        {
            var dataDir = PlayerRun.NewDataDir();
            // Seven separate starts on one folder, each one spending the day's throws before
            // quitting.
            for (int day = 1; day <= 7; day++)
            {
                PlayerRun.Start(Enter + TheDaysThrows + "quit\n", null, dataDir);
            }
            // The next start wishes before a popup of its own (the stage chest's) would queue the reward's.
            var run = PlayerRun.Start(Enter + "click btn_adventure\nclick rightBall\nshow DragonWishPopup\nclick wish_gold\nwait 0.5\n" +
                "show CommonRewardPopup\nquit\n", null, dataDir);

            // The wish popup was shown, its reward popup lists 500, and the saved ball count is
            // back to 0.
            Assert.Contains("wish_gold", run.Screen);
            Assert.Contains("label_name  \"x500\"", run.Screen);
            Assert.Equal(0, SavedDragonBalls(dataDir));
        }
    }
}
