/*
 * Tests pets on the shared game, mixing direct manager calls with UI commands sent through the
 * fixture, whose Command returns what a show prints. All PetTests act on the same current hero, so
 * each test first opens CastleWindow. Each test then either undoes its own changes or leaves the
 * undoing to Dispose. OpenCultivate records the first pet's level and whether Gale (AllPetList[2])
 * had to be gained, and Dispose, which xUnit calls after each test, puts both back. The feed,
 * refine and wash tests all start from OpenCultivate's baseline: level 1, quality C and refine
 * level 0 in all six slots, exact counts of food and pills. PetPlayerTests instead start a
 * separate player run per test.
 */
using IxdeZo;
using IxdeZo.Data;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class PetTests : System.IDisposable
    {
        private readonly GameFixture _game;
        /// <summary>
        /// True when OpenCultivate had to add Gale, so Dispose removes it again.
        /// </summary>
        private bool _gainedGale;
        /// <summary>
        /// The pet OpenCultivate reset. It stays null in tests that never call it, which ends
        /// Dispose after the Gale check.
        /// </summary>
        private PetInfo _pet;
        /// <summary>
        /// That pet's level before OpenCultivate set it to 1, restored by Dispose.
        /// </summary>
        private int _level;

        public PetTests(GameFixture game)
        {
            _game = game;
        }

        [Fact]
        public void APetIsSummonedFromItsFragmentsRankedUpAndItsRebirthTakesItsStone()
        {
            // The shared game may be on another window after the other tests: back to the hub.
            FensaVel.UI.MMUIManager.Instance.OpenWindow("CastleWindow");
            _game.Command("click btn_pet");
            // Pet 1 starts with no fragments, and its summon needs 10.
            Assert.Contains("label_fill  \"0/10\"", _game.Command("show petBook_1"));
            _game.Command("click petBook_1");
            _game.Command("click btn_starUp");
            // Too few fragments: the summon is refused and the pet stays out of the hero's list.
            Assert.Contains("LOCAL_TEXT_CS_307", _game.Command("show ShortPopUpWindow"));
            Assert.Empty(User.Me.CurHero.MyPetInfoList);

            // 20 fragments pay the 10 the summon takes and leave 10, which the assert below
            // checks.
            PetManager.Instance.AddPetFrag(1, 20);
            _game.Command("click btn_starUp");
            PetInfo pet = PetManager.Instance.AllPetList[1];
            Assert.Contains(pet, User.Me.CurHero.MyPetInfoList);
            Assert.Equal(10, PetManager.Instance.PetFragDic[pet]);

            _game.Command("click btn_petCultivate");
            Assert.Contains("label_petName  \"Ember\"", _game.Command("show PetCultivateWindow"));
            _game.Command("click detailPage_levelUp/btn_rankUp");
            _game.Command("click PetRankUpPopup/btn_rankUp");
            // The rank up spends 5 of the 10 left fragments.
            Assert.Equal(1, pet.PetRank);
            Assert.Equal(5, PetManager.Instance.PetFragDic[pet]);
            Assert.Contains("label_currentLife  \"100\"", _game.Command("show PetRankUpPopup"));
            _game.Command("click PetRankUpPopup/btn_close");

            _game.Command("click btn_reborn");
            // The rebirth price shows 0 held of the 1 needed, so the confirm click only brings a
            // short popup.
            Assert.Contains("label_rebornPrice  \"0/1\"", _game.Command("show PetRebornPopup"));
            _game.Command("click btn_confirm");
            Assert.Contains("LOCAL_TEXT_CS_641", _game.Command("show ShortPopUpWindow"));

            _game.Command("click PetCultivateWindow/btn_back");
            _game.Command("click PetWindow/btn_back");
            // The two back buttons close both pet windows and leave the hub open for the next
            // test.
            Assert.False(FensaVel.UI.MMUIManager.Instance.IsWindowOpen("PetWindow"));
            Assert.True(FensaVel.UI.MMUIManager.Instance.IsWindowOpen("CastleWindow"));
        }

        [Fact]
        public void TheDyeFromTheBagShowsAPetInGold()
        {
            FensaVel.UI.MMUIManager.Instance.OpenWindow("CastleWindow");
            PetInfo pet = PetManager.Instance.AllPetList[2];
            PetManager.Instance.GainPet(2);
            // Item 34 is the dye. Its bag cell is found below by the sprite it shows, since other
            // tests leave other items in the bag.
            User.Me.CurHero.AddNewItem(ItemManager.Instance.AllItemDic[34], 1, RewardSourceType.Other);
            _game.Command("click btn_bag");
            _game.Command("click btn_Item");
            // The dye's cell: the one that shows its sprite (other tests leave other items in the bag).
            string cell = null;
            // Scans 36 cells of a six-column grid, column i % 6 and row i / 6 (e.g. i = 7 is
            // BagItem_1_1), and stops at the first cell whose show prints sprite:34.
            for (int i = 0; i < 36 && cell == null; i++)
                if (_game.Command("show BagItem_" + (i % 6) + "_" + (i / 6)).Contains("sprite:34\n"))
                    cell = "BagItem_" + (i % 6) + "_" + (i / 6);
            _game.Command("click " + cell);
            // The owned pets one at a time: on to the one to dye.
            for (int i = 0; i < User.Me.CurHero.MyPetInfoList.IndexOf(pet); i++)
                _game.Command("click PetColorPopup/btn_next");
            Assert.Contains("label_petName  \"Gale\"", _game.Command("show PetColorPopup"));
            _game.Command("click PetColorPopup/btn_change");
            Assert.Equal(PetColorType.Gold, pet.ColorType);
            Assert.Equal(0, ItemManager.Instance.GetItemNumById(34));
            // The change closes the popup, so showing it finds no object.
            Assert.Contains("no such object", _game.Command("show PetColorPopup"));
        }

        [Fact]
        public void ThePetStoreSellsFragmentsForPetCoins()
        {
            FensaVel.UI.MMUIManager.Instance.OpenWindow("CastleWindow");
            PetInfo pet = PetManager.Instance.AllPetList[2];
            // Gale's fragment count before buying. The first PetStoreItem row sells 5 of them for
            // all 50 coins given here, which leaves too few for a second purchase.
            int frags = PetManager.Instance.PetFragDic[pet];
            User.Me.CurHero.AddNewItem(ItemManager.Instance.AllItemDic[PetStoreManager.PetCoinId], 50, RewardSourceType.Other);
            // Marks where the log ends, so only text written after this point is checked for
            // exceptions.
            int start = _game.Log.Length;
            _game.Command("click btn_store");
            _game.Command("click btn_petStore");
            Assert.Contains("label_petCoin  \"50\"", _game.Command("show PetStorePage"));
            // Each row's reward views (the genius one among them) find their parts.
            Assert.DoesNotContain("exception", _game.Log.Substring(start));
            _game.Command("click PetStorePage/content/PetStoreItem(Clone)/btn_purchase");
            Assert.Equal(frags + 5, PetManager.Instance.PetFragDic[pet]);
            Assert.Contains("label_petCoin  \"0\"", _game.Command("show PetStorePage"));
            // Too few coins for another: refused.
            _game.Command("click PetStorePage/content/PetStoreItem(Clone)/btn_purchase");
            Assert.Equal(frags + 5, PetManager.Instance.PetFragDic[pet]);
        }

        [Fact]
        public void ATotemTakesAPetFromTheHerosTotems()
        {
            FensaVel.UI.MMUIManager.Instance.OpenWindow("CastleWindow");
            PetInfo pet = PetManager.Instance.AllPetList[2];
            PetManager.Instance.GainPet(2);
            _game.Command("click btn_heroDetail");
            _game.Command("click totem_16");
            _game.Command("click totemPet1/empty/addPet");
            string list = _game.Command("show AdvChangePetPopup");
            // The change-pet rows follow the hero's pet order, so Gale's index names its
            // AdvChangePetItem row.
            int row = User.Me.CurHero.MyPetInfoList.IndexOf(pet);
            Assert.Contains("Gale", list);
            _game.Command("click AdvChangePetItem" + row + "/btn_loadOrUnload");
            Assert.Contains(pet.PetID, TotemManager.Instance.InsidePetIdList);
        }

        [Fact]
        public void ACultivatedPetsStarAndSkillRiseShowBeforeAndAfter()
        {
            FensaVel.UI.MMUIManager.Instance.OpenWindow("CastleWindow");
            PetInfo gale = PetManager.Instance.AllPetList[2];
            // Whether Gale was owned before, so the end of the test removes it only if it was
            // gained here.
            bool owned = PetManager.Instance.CurrentPetList.Contains(gale);
            PetManager.Instance.GainPet(2);
            // The cultivate window opens on the hero's first pet.
            PetInfo pet = PetManager.Instance.CurrentPetList[0];
            // Star 1, skill level 1, exactly the next star's fragments and five foods allow one
            // star up and one skill up.
            pet.CurrentStar = 1;
            pet.PetSkillList[0].CurLevel = 1;
            PetManager.Instance.AddPetFrag(pet.PetID, pet.NextStarUnlockNum);
            ItemInfo food = ItemManager.Instance.AllItemDic[PetManager.FeedItemId];
            // Tops the food up to exactly 5, e.g. 2 held adds 3. The skill up below spends all 5.
            User.Me.CurHero.AddNewItem(food, 5 - ItemManager.Instance.GetItemNumById(PetManager.FeedItemId), RewardSourceType.Other);
            _game.Command("click btn_pet");
            _game.Command("click btn_petCultivate");

            _game.Command("click detailPage_levelUp/btn_petDetail");
            _game.Command("click PetDetailPopup/btn_starUp");
            Assert.Equal(2, pet.CurrentStar);
            string star = _game.Command("show PetStarUpPopup");
            Assert.Contains("label_oldStar  \"1\"", star);
            Assert.Contains("label_newStar  \"2\"", star);
            _game.Command("click PetStarUpPopup/btn_close");
            _game.Command("click PetDetailPopup/btn_close");

            _game.Command("click btn_skill");
            _game.Command("click detailPage_skillUp/btn_skillUp");
            Assert.Equal(0, ItemManager.Instance.GetItemNumById(PetManager.FeedItemId));
            string skill = _game.Command("show PetSkillUpPopup");
            Assert.Contains("label_oldLevel  \"1\"", skill);
            Assert.Contains("label_newLevel  \"2\"", skill);
            _game.Command("click PetSkillUpPopup/btn_close");
            // Without the food (and past the table's last level) the skill stays.
            _game.Command("click detailPage_skillUp/btn_skillUp");
            Assert.Equal(2, pet.PetSkillList[0].CurLevel);
            Assert.Contains("no such object", _game.Command("show PetSkillUpPopup"));
            // The other tests share the hero: a pet gained here goes again.
            if (!owned) PetManager.Instance.CurrentPetList.Remove(gale);
        }

        /// <summary>Opens the cultivate window on the hero's first pet, with that much food and refine pills.</summary>
        private PetInfo OpenCultivate(int food, int pills)
        {
            FensaVel.UI.MMUIManager.Instance.OpenWindow("CastleWindow");
            _gainedGale = !PetManager.Instance.CurrentPetList.Contains(PetManager.Instance.AllPetList[2]);
            PetManager.Instance.GainPet(2);
            // The cultivate window opens on CurrentPetList[0], so that pet is the one reset,
            // returned and remembered for Dispose.
            PetInfo pet = _pet = PetManager.Instance.CurrentPetList[0];
            _level = pet.CurrentLevel;
            pet.CurrentLevel = 1;
            ResetAttri(pet);
            // Adds the difference between the wanted count and the held count, e.g. 15 food wanted
            // with 4 held adds 11, so each test starts from the exact count it passed.
            foreach (int id in new[] { PetManager.FeedItemId, PetManager.RefinePillId })
                User.Me.CurHero.AddNewItem(ItemManager.Instance.AllItemDic[id], (id == PetManager.FeedItemId ? food : pills) - ItemManager.Instance.GetItemNumById(id), RewardSourceType.Other);
            _game.Command("click btn_pet");
            _game.Command("click btn_petCultivate");
            return pet;
        }

        /// <summary>
        /// Six slots at quality C and refine level 0: the baseline from which the refine, wash and
        /// power checks count.
        /// </summary>
        private static void ResetAttri(PetInfo pet)
        {
            pet.AttriQuality = new[] { AttriQualityType.C, AttriQualityType.C, AttriQualityType.C, AttriQualityType.C, AttriQualityType.C, AttriQualityType.C };
            pet.AttriLevel = new int[6];
        }

        /// <summary>The other tests share the hero: a pet gained here goes again, the cultivated one is as it was.</summary>
        public void Dispose()
        {
            // Only a Gale gained by OpenCultivate is removed. One owned before the test stays.
            if (_gainedGale) PetManager.Instance.CurrentPetList.Remove(PetManager.Instance.AllPetList[2]);
            if (_pet == null) return;
            _pet.CurrentLevel = _level;
            ResetAttri(_pet);
        }

        /// <summary>
        /// Reads the pet's record from the hero's local save list named _PetData, so a test can
        /// check that a change was saved and is not only held in memory. It gives null when no
        /// record has the pet's ID.
        /// </summary>
        private PetSaveData Saved(PetInfo pet)
        {
            return LocalSaveDataManager.Instance.LoadHeroDataList<PetSaveData>("_PetData").Find(t => t.PetID == pet.PetID);
        }

        [Fact]
        public void FeedingAPetTakesItsLevelsFoodRaisesItAndSaves()
        {
            // 15 food: feeding one level spends 5, leaving 10, which the page shows as 10 of the
            // 10 the next level needs. btn_feed then spends those 10 to reach level 3.
            PetInfo pet = OpenCultivate(15, 0);
            _game.Command("click detailPage_levelUp/btn_feedOne");
            Assert.Equal(2, pet.CurrentLevel);
            Assert.Contains("label_food  \"10/10\"", _game.Command("show detailPage_levelUp"));
            _game.Command("click detailPage_levelUp/btn_feed");
            Assert.Equal(3, pet.CurrentLevel);
            Assert.Equal(0, ItemManager.Instance.GetItemNumById(PetManager.FeedItemId));
            Assert.Contains("label_level  \"3\"", _game.Command("show detailPage_levelUp"));
            Assert.Equal(3, Saved(pet).CurLevel);
        }

        [Fact]
        public void RefiningAChosenSlotTakesItsPillsRaisesItByTheShownMultipleAndCountsInThePower()
        {
            // 10 pills: one refine of slot 2 (index 1) spends 2 and gives a multiple of 1 or 2,
            // each step adding 5 power.
            PetInfo pet = OpenCultivate(0, 10);
            int power = pet.FightPower;
            _game.Command("click btn_refine");
            _game.Command("click detailPage_refine/attri2");
            _game.Command("click btn_startRefine");
            int level = pet.AttriLevel[1];
            Assert.InRange(level, 1, 2);
            Assert.Equal(8, ItemManager.Instance.GetItemNumById(PetManager.RefinePillId));
            Assert.Equal(power + 5 * level, pet.FightPower);
            string page = _game.Command("show detailPage_refine");
            Assert.Contains("attri2  \"C +" + level + "\"", page);
            Assert.Contains("label_resultSlot  \"2\"", page);
            Assert.Contains("label_refineNum  \"2\"", page);
            // The multiple's sprite name ends with the level gained.
            Assert.Contains("num  sprite:5.7_7_3_" + level, page);
            Assert.Equal(level, Saved(pet).AttriLevel[1]);
        }

        [Fact]
        public void AWashDrawsNewQualitiesThatSelectingKeepsAndCountInThePower()
        {
            // 2 pills pay for exactly one wash.
            PetInfo pet = OpenCultivate(0, 2);
            int power = pet.FightPower;
            _game.Command("click btn_wash");
            _game.Command("click btn_startWash");
            AttriQualityType[] drawn = pet.WashAttriQuality;
            Assert.Equal(0, ItemManager.Instance.GetItemNumById(PetManager.RefinePillId));
            Assert.Contains("new6  \"" + drawn[5] + "\"", _game.Command("show detailPage_wash"));
            // The drawn qualities wait in WashAttriQuality and leave the power unchanged until
            // btn_select keeps them.
            Assert.Equal(power, pet.FightPower);
            _game.Command("click btn_select");
            Assert.Equal(drawn, pet.AttriQuality);
            foreach (AttriQualityType quality in drawn)
                power += LocalData.Instance.PetPowerAttriList.Find(t => t.AttriQualityType == quality.ToString()).Value - 5;
            Assert.Equal(power, pet.FightPower);
            Assert.Contains("attri6  \"" + drawn[5] + " +0\"", _game.Command("show detailPage_wash"));
        }

        [Fact]
        public void FeedRefineAndWashRefuseAShortPurseTheLastLevelAndALockedTab()
        {
            // 4 food and 1 pill fall short of one level's 5 food and the 2 pills a refine or a
            // wash takes. All three actions are refused, with nothing spent and the pet unchanged.
            PetInfo pet = OpenCultivate(4, 1);
            foreach (string click in new[] { "detailPage_levelUp/btn_feedOne", "btn_refine", "btn_startRefine", "btn_wash", "btn_startWash" })
                _game.Command("click " + click);
            Assert.Equal(1, pet.CurrentLevel);
            Assert.Equal(new int[6], pet.AttriLevel);
            Assert.Null(pet.WashAttriQuality);
            Assert.Equal(4, ItemManager.Instance.GetItemNumById(PetManager.FeedItemId));
            Assert.Equal(1, ItemManager.Instance.GetItemNumById(PetManager.RefinePillId));
            Assert.Contains("LOCAL_TEXT_CS_307", _game.Command("show ShortPopUpWindow"));
            FensaVel.UI.MMUIManager.Instance.CloseWindow("ShortPopUpWindow");

            // The last level of the food table and the pet's RefineMaxLevel.
            pet.CurrentLevel = 3;
            // Level 3 is the food table's last level, and every slot is at RefineMaxLevel, so
            // feeding and refining are both refused even with 21 pills held.
            int max = pet.RefineMaxLevel;
            pet.AttriLevel = new[] { max, max, max, max, max, max };
            User.Me.CurHero.AddNewItem(ItemManager.Instance.AllItemDic[PetManager.RefinePillId], 20, RewardSourceType.Other);
            foreach (string click in new[] { "btn_levelUp", "detailPage_levelUp/btn_feed", "btn_refine", "btn_startRefine" })
                _game.Command("click " + click);
            Assert.Equal(3, pet.CurrentLevel);
            Assert.Equal(21, ItemManager.Instance.GetItemNumById(PetManager.RefinePillId));
            Assert.Contains("LOCAL_TEXT_CS_213", _game.Command("show ShortPopUpWindow"));
            FensaVel.UI.MMUIManager.Instance.CloseWindow("ShortPopUpWindow");

            // Locked tabs: nothing is spent.
            pet.AttriLevel = new int[6];
            // Removing the two modules locks the refine and wash tabs. They are added back before
            // the asserts so later tests find them unlocked.
            var modules = FensaVel.Guider.GuiderManager.Instance.UnlockedModuleList;
            modules.Remove(FensaVel.Guider.ModuleEnum.PetRefine);
            modules.Remove(FensaVel.Guider.ModuleEnum.PetWash);
            foreach (string click in new[] { "btn_startRefine", "btn_wash", "btn_startWash" })
                _game.Command("click " + click);
            modules.Add(FensaVel.Guider.ModuleEnum.PetRefine);
            modules.Add(FensaVel.Guider.ModuleEnum.PetWash);
            Assert.Equal(new int[6], pet.AttriLevel);
            Assert.Null(pet.WashAttriQuality);
            Assert.Equal(21, ItemManager.Instance.GetItemNumById(PetManager.RefinePillId));
            Assert.Contains("LOCAL_TEXT_CS_454", _game.Command("show ShortPopUpWindow"));
            FensaVel.UI.MMUIManager.Instance.CloseWindow("ShortPopUpWindow");
        }
    }

    /// <summary>The pet draw wheel and the pet activity, each in a Player of its own with the default world.</summary>
    public class PetPlayerTests
    {
        [Fact]
        public void TheDrawWheelGivesTheDaysFreeDrawThenChargesDiamondsAndItsResetPriceRises()
        {
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\nclick btn_pet\nclick btn_petDrawing\n" +
                "show PetPage/btn_purchaseOnce\nclick btn_purchaseOnce\nwait 1.5\nshow PetDrawingPopup\nshow PetPage/btn_purchaseOnce\n" +
                "click PetDrawingPopup/btn_again\nwait 1.5\nclick PetDrawingPopup/btn_close\nclick btn_refresh\nshow PetPage/btn_refresh\nquit\n");

            // screens[1] is the draw button before the first draw and screens[2] the one after it.
            var screens = run.Screen.Split("btn_purchaseOnce\n");
            Assert.Contains("Label  \"LOCAL_TEXT_CS_114\"", screens[1]);
            Assert.Contains("ActivityRewardItem(Clone)", screens[1]);
            // The free draw is taken: the next one costs UniData's 30 diamonds, after the server's handshake.
            Assert.Contains("Label  \"30\"", screens[2]);
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(run.Log, "recv shakeHand").Count);
            // After one refresh the reset price shows 40.
            Assert.Contains("label_refreshPrice  \"40\"", run.Screen);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void APetActivityDrawEarnsScoreThatOpensAChestAndTheRankShows()
        {
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\nclick btn_activity\nwait 0.3\n" +
                "click btn_PetActivityPage\nwait 0.5\nshow PetActivityPage/rankScrollView\nclick PetActivityPage/btn_once\nwait 1\n" +
                "show PetActivityPage/chests/chest1\nshow PetActivityPage/label_score\nclick chest1\nwait 0.5\nquit\n");

            Assert.Contains("label_name  \"Kessa\"", run.Screen);
            Assert.Contains("label_score  \"10\"", run.Screen);
            // The pattern allows any whitespace between chest1's label_fight of 10, its Chest
            // sprite and its activeSpine line, which must come in that order.
            Assert.Matches("chest1\\s+label_fight  \"10\"\\s+Chest  sprite:4.6_xiang_1\\s+activeSpine", run.Screen);
            Assert.Contains("[server] recv petActivityDrawing {\"HeroUUID\":\"hero-aldren\",\"Times\":1,\"Score\":10}", run.Log);
            Assert.Contains("[server] recv getActivityReward {\"HeroUUID\":\"hero-aldren\",\"Model\":26,\"DetailId\":1}", run.Log);
            Assert.DoesNotContain("exception", run.Log);
        }
    }
}
