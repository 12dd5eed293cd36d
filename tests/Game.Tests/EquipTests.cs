/*
 * Each test in EquipTests launches a fresh player run from a script of commands, then checks its
 * exit code, the Screen text gathered by the show commands, and the Log for exceptions. The
 * smithy, melting, the bag's capacity and its enlargement, jewels, refining with rank-up, and
 * selling are covered. BagItemTests instead works in the shared game, adding items to the shared
 * hero and reading the bag's cells through the fixture.
 */
using IxdeZo;
using IxdeZo.Data;
using Xunit;

namespace Game.Tests
{
    public class EquipTests
    {
        [Fact]
        public void TheSmithyMakesEquipmentWithMeltValueAndMeltsItBack()
        {
            // Aldren has 15 melt value; an offer costs 10, so a second one is refused.
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\nclick btn_weapon\nwait 0.5\n" +
                "show makeEquip1/eName\nclick makeEquip1/btn_startMake\nshow ShortPopUpWindow\nshow MeltWindow/bottomButton/valueLabel\n" +
                "click makeEquip2/btn_startMake\nshow ShortPopUpWindow\nclick btn_melt\nshow meltPage/equipList\n" +
                "click btn_startMelt\nclick btn_yes\nshow meltPage\nshow MeltWindow/bottomButton/valueLabel\n" +
                "click btn_make\nclick btn_refresh\nshow makePage/btn_refresh\nclick btn_back\n" +
                "click btn_activity\nwait 0.3\nclick btn_WeeklyActivityPage\nwait 0.3\nshow WeeklyActivityItem1\nquit\n");

            // Exit code 0 means the script ran through to its quit command.
            Assert.Equal(0, run.ExitCode);
            Assert.Contains("eName  \"Iron sword\"", run.Screen);
            Assert.Contains("label_message  \"LOCAL_TEXT_CS_499\"", run.Screen);
            // 15 - 10 = 5 melt value left after the first offer.
            Assert.Contains("valueLabel  \"5\"", run.Screen);
            // The second offer, at 10, is more than the 5 left, so it is refused.
            Assert.Contains("label_message  \"LOCAL_CS_TEXT_OLD_42\"", run.Screen);
            // The made piece (blue) is in the bag, marked new; melting it asks first and gives 8 back.
            Assert.Contains("EquipItem(Clone)  sprite:10", run.Screen);
            Assert.Contains("des_noEquip", run.Screen);
            // Melting the piece brings the value from 5 back up to 13.
            Assert.Contains("valueLabel  \"13\"", run.Screen);
            // A reroll costs 20 diamonds; the next one is shown at 40.
            Assert.Contains("valueLabel  \"40\"", run.Screen);
            // The melted piece counts for the week's melt task.
            Assert.Contains("label_name  \"Melt 10 pieces this week\"\n  label_process  \"1/10\"", run.Screen);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void TheBagWearsAPieceAndEnlargesUntilTheDiamondsRunOut()
        {
            // Makes one piece, wears it, and enlarges the bag twice. It then goes back to the hub,
            // takes the piece off from the smithy's detail, and melts it.
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\nclick btn_weapon\n" +
                "click makeEquip1/btn_startMake\nclick btn_back\nclick btn_bag\nshow bagCapacity\nclick EquipItem_0_0\n" +
                "show thisEquip/label_eTitle\nclick thisEquip/btn_loadOrUnload\nshow bagCapacity\nshow des_noEquip\n" +
                "click enlargeButton\nclick btn_purchase\nshow ShortPopUpWindow\nshow bagCapacity\nclick btn_purchase\nshow ShortPopUpWindow\n" +
                "click BagWindow/btn_back\nshow BagWindow\nshow CastleWindow/btn_bag\n" +
                "click btn_bag\nclick BagWindow/btn_melt\nclick btn_make\nclick makeEquip1/eIcon\nclick curEquip/btn_loadOrUnload\nshow EquipDetailPopup\n" +
                "click EquipDetailPopup/btn_close\nclick topButton/btn_melt\nshow meltPage/equipList\nclick btn_startMelt\nshow ShortPopUpWindow\nquit\n");

            Assert.Equal(0, run.ExitCode);
            // Before wearing, the made piece fills 1 of the 40 cells.
            Assert.Contains("valueLabel  \"1/40\"", run.Screen);
            Assert.Contains("Iron sword[-] Lv10", run.Screen);
            // Worn, the piece leaves the bag; 100 of the 120 diamonds enlarge it, the next 200 are refused.
            Assert.Contains("valueLabel  \"0/40\"", run.Screen);
            Assert.Contains("label_message  \"LOCAL_TEXT_CS_498\"", run.Screen);
            // After one enlargement there are 50 cells, still with the piece worn and none in the
            // bag.
            Assert.Contains("valueLabel  \"0/50\"", run.Screen);
            Assert.Contains("label_message  \"LOCAL_CS_TEXT_OLD_62\"", run.Screen);
            // Back to the hub.
            Assert.Contains("no such object: BagWindow\nbtn_bag\n", run.Screen);
            // Taken off (the smithy's offer beside the worn piece), it leaves the detail's worn side and,
            // back in the bag, is melted at once (no longer new) for its 8.
            Assert.DoesNotContain("curEquip", run.Screen);
            Assert.Contains("equipList\n  EquipItem(Clone)  sprite:101", run.Screen);
            Assert.Contains("LOCAL_CS_TEXT_OLD_45 x8", run.Screen);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void JewelsAreMadeIntoTheNextLevelAndPutIntoTheWornPiece()
        {
            // The offline reward gives four level-1 rubies and gold.
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\nclick btn_offLineReward\nwait 0.5\n" +
                "click btn_weapon\nclick makeEquip1/btn_startMake\nclick btn_back\nclick btn_bag\nclick EquipItem_0_0\nclick thisEquip/btn_loadOrUnload\n" +
                "click btn_Jewel\nclick BagWindow/jewelPage/jewelList/JewelItem(Clone)\nshow JewelDetailPopup/jewelNum\nclick JewelDetailPopup/btn_jewel\nclick JewelGeneratePopup/jewelList/JewelItem(Clone)\nclick JewelGeneratePopup/jewelList/JewelItem(Clone)\n" +
                "click JewelGeneratePopup/jewelList/JewelItem(Clone)\nclick btn_generate\nwait 0.6\nshow JewelGeneratePopup/jewelList\nclick JewelGeneratePopup/btn_close\nclick btn_Equip\n" +
                "click BagWindow/btn_melt\nclick btn_make\nclick makeEquip1/eIcon\nclick EquipDetailPopup/btn_jewel\nclick jewel1/emptyJewel\n" +
                "click ChangeJewelItem0/btn_change\nshow JewelEquipDetailPopup/jewelDes\nclick curJewel/btn_change\nshow JewelEquipDetailPopup/panel/jewel1\nquit\n");

            // The run script collects the offline reward, makes and wears a piece, makes jewels,
            // and puts one jewel into the worn piece and takes it out again.
            Assert.Equal(0, run.ExitCode);
            Assert.Contains("[server] recv getOfflineReward", run.Log);
            // The detail shows the four level-1 rubies that the offline reward gave.
            Assert.Contains("label_num  \"4\"", run.Screen);
            Assert.Contains("JewelItem(Clone)  sprite:1_2", run.Screen);
            // The jewel's strength bonus shows in the worn piece's jewel detail.
            Assert.Contains("label_attri  \"Strength +12\"", run.Screen);
            // After the jewel is changed out, its slot shows empty again.
            Assert.Contains("emptyJewel", run.Screen);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void TheWornPositionIsRefinedToItsRanksLimitAndRanksUpWithBoughtItems()
        {
            // Refines the worn piece twice, tries to rank up with no potions, buys two through the
            // diamond tip, ranks up, then closes and reopens the refine popup.
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\nclick btn_weapon\n" +
                "click makeEquip1/btn_startMake\nclick btn_back\nclick btn_bag\nclick EquipItem_0_0\nclick thisEquip/btn_loadOrUnload\n" +
                "click BagWindow/btn_melt\nclick btn_make\nclick makeEquip1/eIcon\nclick EquipDetailPopup/btn_refine\n" +
                "click RefinePopup/normalRefine/btn_refine\nclick RefinePopup/normalRefine/btn_refine\nshow RefinePopup\nclick btn_rankUp\nshow ShortPopUpWindow\n" +
                "click RankUpItem(Clone)/btn_add\nclick btn_diamondTip\nclick btn_diamondTip\nclick ItemFromDetailPopup/bg/btn_close\nclick btn_rankUp\nshow RefinePopup/refineLevel\n" +
                "click RefinePopup/btn_close\nshow RefinePopup\nclick EquipDetailPopup/btn_refine\nshow RefinePopup/refineLevel\nquit\n");

            Assert.Equal(0, run.ExitCode);
            // Two refines of 1000 gold reach the first rank's limit (2); the rank-up needs two potions.
            Assert.Contains("+2 Iron sword", run.Screen);
            Assert.Contains("label_attri  \"PhyAttack 4 > 6\"", run.Screen);
            // None of the two potions the rank-up needs are held yet, so the first rank-up is
            // refused.
            Assert.Contains("num  \"0/2\"", run.Screen);
            Assert.Contains("label_message  \"LOCAL_CS_TEXT_OLD_66\"", run.Screen);
            // Two stones bought for diamonds (ItemFromDetailPopup) raise the rank: the limit goes on.
            Assert.Contains("label_nextLevel  \"3\"", run.Screen);
            // Closed by its own button, the popup opens again.
            Assert.Contains("no such object: RefinePopup\nrefineLevel", run.Screen);
            Assert.DoesNotContain("exception", run.Log);
        }
    
        [Fact]
        public void ABagItemShowsItsDetailAndIsSold()
        {
            // The offline reward gives two stamina potions (500 gold each).
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\nclick btn_offLineReward\nwait 0.5\n" +
                "click btn_bag\nclick btn_Item\nclick BagItem_0_0\nshow BagItemDetailPopup\nclick BagItemDetailPopup/btn_sell\n" +
                "click SellItemPopup/btn_sell\nshow SellItemPopup\nclick SellItemPopup/btn_sell\nshow SellItemPopup\nshow itemPage\nquit\n");

            // The run collects the offline reward and sells the two potions one at a time, showing
            // the popup after each sale.
            Assert.Equal(0, run.ExitCode);
            Assert.Contains("label_name  \"Stamina potion\"", run.Screen);
            // One potion remains after the first sale.
            Assert.Contains("label_num  \"1\"", run.Screen);
            // The last one sold closes the popup and leaves the item page empty.
            Assert.Contains("no such object: SellItemPopup", run.Screen);
            // Only the text after the last itemPage show is searched, because the first show of
            // the item page still listed the potions.
            Assert.DoesNotContain("BagItem_0_0", run.Screen.Substring(run.Screen.LastIndexOf("itemPage")));
            Assert.DoesNotContain("exception", run.Log);
        }
}

    /// <summary>
    /// These tests share the fixture's hero and bag with the other "game" classes, so they look
    /// items up and do not rely on fixed cells.
    /// </summary>
    [Collection("game")]
    public class BagItemTests
    {
        private readonly GameFixture _game;

        public BagItemTests(GameFixture game)
        {
            _game = game;
        }

        [Fact]
        public void AChooseBoxGivesTheChosenRewardForOneBox()
        {
            FensaVel.UI.MMUIManager.Instance.OpenWindow("CastleWindow");
            ItemInfo box = ItemManager.Instance.AllItemDic[60];
            // Two boxes are added so the test can check that opening spends exactly one of them.
            User.Me.CurHero.AddNewItem(box, 2, RewardSourceType.Other);
            int frags = User.Me.CurHero.GeniusFragList[1];
            _game.Command("click btn_bag");
            _game.Command("click btn_Item");
            // The box's cell: the one that shows its sprite (other tests leave other items in the bag).
            string cell = null;
            // Scans 36 cells, 6 columns by 6 rows. For example, i = 7 gives BagItem_1_1. The match
            // includes the line break, so sprite:60 cannot match a longer sprite number that
            // starts with 60.
            for (int i = 0; i < 36 && cell == null; i++)
                if (_game.Command("show BagItem_" + (i % 6) + "_" + (i / 6)).Contains("sprite:60\n"))
                    cell = "BagItem_" + (i % 6) + "_" + (i / 6);
            _game.Command("click " + cell);
            string popup = _game.Command("show ChooseRewardPopup");
            Assert.Contains("label_name  \"Choose box\"", popup);
            // The third choice offers 5 fragments of genius 1, and none is marked with the hook
            // yet.
            Assert.Contains("ChooseRewardItem2\n      choosebg\n      genius  sprite:1\n        label_name  \"x5\"", popup);
            Assert.DoesNotContain("hook", popup);

            _game.Command("click ChooseRewardItem2/choosebg");
            Assert.Contains("hook", _game.Command("show ChooseRewardItem2"));
            // Choosing the third entry hooks only that one; the first stays unmarked.
            Assert.DoesNotContain("hook", _game.Command("show ChooseRewardItem0"));
            _game.Command("click ChooseRewardPopup/btn_choose");
            Assert.Equal(frags + 5, User.Me.CurHero.GeniusFragList[1]);
            // One of the two boxes is used, and the popup closes into the common reward popup,
            // which is closed next.
            Assert.Equal(1, ItemManager.Instance.GetItemNumById(60));
            Assert.Contains("no such object", _game.Command("show ChooseRewardPopup"));
            _game.Command("click CommonRewardPopup/btn_close");
        }

        [Fact]
        public void APieceGainedWhileTheItemTabShowsCountsOnTheCapacityLabel()
        {
            FensaVel.UI.MMUIManager.Instance.OpenWindow("CastleWindow");
            _game.Command("click btn_bag");
            _game.Command("click btn_Item");
            // A copy of the Knight base piece 101 is used, so the bag gets its own instance.
            EquipInfo sword = EquipManager.Instance.GetBaseEquipList(HeroType.Knight).Find(e => e.ID == 101).GetCopy();
            User.Me.CurHero.ForceAddEquipToBag(sword, RewardSourceType.Other, false);
            // The capacity label already counts the new piece while the item tab is showing, so it
            // reads the bag's current count before the slash.
            Assert.Contains("valueLabel  \"" + User.Me.CurHero.BagEquipList.Count + "/", _game.Command("show bagCapacity"));
            // The other tests share the hero.
            User.Me.CurHero.BagEquipList.Remove(sword);
        }
    }
}
