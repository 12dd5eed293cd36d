/*
 * Plays the dungeons and the team's secret realms in the shared game, through hub clicks and
 * direct calls on the managers. The tests change the hero's pass list, diamonds and highest stage,
 * and set back some of them. RunUntil steps the game's frames until a condition holds, so a boss
 * or realm fight can finish. After each fight the tests check the pass progress, the saved data,
 * the drops and the gold.
 */
using System;
using FensaVel.UI;
using IxdeZo;
using IxdeZo.Data;
using IxdeZo.Role;
using IxdeZo.Stage;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The dungeons (the hub's btn_dungeon) and the team's secret realms (btn_team), in the shared
    /// game (Aldren, level 12, past stage 20).
    /// </summary>
    [Collection("game")]
    public class DungeonTeamTests
    {
        private readonly GameFixture _game;

        public DungeonTeamTests(GameFixture game)
        {
            _game = game;
            // Each test starts from the hub window, whichever window an earlier test left open.
            MMUIManager.Instance.OpenWindow("CastleWindow");
        }

        /// <summary>
        /// Runs the game in half-second steps until the condition holds, for at most 60 steps (30
        /// seconds of game time). After that it returns with no error, and the asserts that follow
        /// report the failure.
        /// </summary>
        private void RunUntil(Func<bool> done)
        {
            for (int i = 0; i < 60 && !done(); i++)
            {
                _game.Session.RunFrames(0.5f);
            }
        }

        [Fact]
        public void ADungeonBossFightFromTheListPassesTheLevelAndGivesItsDrops()
        {
            HeroInfo hero = User.Me.CurHero;
            // A value of 1 leaves the Ogre den's first level open but not passed. The boss fight
            // should raise it to 2.
            hero.DungeonPassList[1] = 1;
            int potions = ItemManager.Instance.GetItemNumById(1);
            _game.Command("click ContentBg/btn_dungeon");
            Assert.Contains("label_name  \"Ogre den\"", _game.Command("show DungeonWindow/dbItemList"));
            _game.Command("click dbItem1");
            _game.Command("click detail/btn_challenge");
            Assert.True(StageShell.Instance.m_FightingDungeonBoss);
            Assert.Contains("BossShowPopup", _game.Command("show BossShowPopup"));

            // Waits until the boss fight flag drops, which means the fight has ended.
            RunUntil(() => !StageShell.Instance.m_FightingDungeonBoss);
            Assert.Equal(2, hero.DungeonPassList[1]);
            // The new pass value is also in the saved "_DungeonPass" dictionary, keyed by the
            // dungeon id as a string.
            Assert.Equal(2, LocalSaveDataManager.Instance.LoadHeroData<System.Collections.Generic.Dictionary<string, int>>("_DungeonPass")["1"]);
            Assert.Equal(potions + 1, ItemManager.Instance.GetItemNumById(1));
        }

        [Fact]
        public void APassedLevelIsSweptWhileTriesAreLeftAndALockedLevelOrDungeonDoesNotOpen()
        {
            HeroInfo hero = User.Me.CurHero;
            // A value of 2 marks level 1 as passed, so the challenge button sweeps it. One try
            // left allows a single sweep.
            hero.DungeonPassList[1] = 2;
            DailyDataManager.Instance.LeftDungeonStageRushTime = 1;
            int potions = ItemManager.Instance.GetItemNumById(1);
            MMUIManager.Instance.OpenWindow("DungeonDetailWindow", MMUIHelper.Hash("DungeonId", 1));
            // Runs a tenth of a second so the detail window builds its level items before they are
            // clicked.
            _game.Session.RunFrames(0.1f);
            _game.Command("click btn_select#1");
            _game.Command("click detail/btn_challenge");
            // The sweep pays the potion at once and uses the last try.
            Assert.Equal(potions + 1, ItemManager.Instance.GetItemNumById(1));
            Assert.Contains("valueLabel  \"0\"", _game.Command("show DungeonDetailWindow/leftTime"));

            // No tries left: the sweep offers a purchase instead, which sells one for diamonds.
            int diamond = hero.Diamond;
            hero.Diamond = 100;
            _game.Command("click detail/btn_challenge");
            // With no tries left, the click sells a try instead of sweeping, so the potion count
            // stays the same.
            Assert.Equal(potions + 1, ItemManager.Instance.GetItemNumById(1));
            Assert.Contains("label_price  \"30\"", _game.Command("show NormalPurchasePopup"));
            _game.Command("click NormalPurchasePopup/btn_purchase");
            // 100 - 30 = 70, the price shown in the popup.
            Assert.Equal(70, hero.Diamond);
            Assert.Contains("valueLabel  \"1\"", _game.Command("show DungeonDetailWindow/leftTime"));
            // Restores the hero's real diamonds before going on.
            hero.Diamond = diamond;

            // A value of 1 means level 1 is not passed, so level 2 stays locked and selecting it
            // shows no detail.
            hero.DungeonPassList[1] = 1;
            MMUIManager.Instance.OpenWindow("DungeonDetailWindow", MMUIHelper.Hash("DungeonId", 1));
            _game.Session.RunFrames(0.1f);
            _game.Command("click btn_select#2");
            Assert.DoesNotContain("detail", _game.Command("show DungeonLevelItem(Clone)#2"));

            // At its unlock stage (20) the dungeon is not passed yet: the list shows it locked and
            // keeps it shut.
            int stage = hero.CurMaxStage;
            hero.CurMaxStage = 20;
            MMUIManager.Instance.OpenWindow("CastleWindow");
            _game.Command("click ContentBg/btn_dungeon");
            Assert.Contains("lockInfo", _game.Command("show dbItem1"));
            _game.Command("click dbItem1");
            Assert.Contains("LOCAL_CS_TEXT_OLD_73", _game.Command("show ShortPopUpWindow"));
            Assert.StartsWith("no such object", _game.Command("show DungeonDetailWindow"));
            // Restores the real highest stage for the tests that follow.
            hero.CurMaxStage = stage;
        }

        [Fact]
        public void AFullyPassedDungeonOpensItsLastLevel()
        {
            HeroInfo hero = User.Me.CurHero;
            // Both levels of the Ogre den passed.
            hero.DungeonPassList[1] = 3;
            MMUIManager.Instance.OpenWindow("DungeonDetailWindow", MMUIHelper.Hash("DungeonId", 1));
            _game.Session.RunFrames(0.1f);
            Assert.Contains("detail", _game.Command("show DungeonLevelItem(Clone)#2"));
            // Sets the pass list back to 1 for the other tests.
            hero.DungeonPassList[1] = 1;
        }

        [Fact]
        public void ARealmFoughtWithTheChosenTeamMatePassesALayerAndPaysItsGold()
        {
            // Adds a level-14 recommended friend, which the team list then offers first as
            // TeamPlayerItem0.
            FriendsManager.Instance.RecommendFriendList.Add(new FriendInfo("mate-1", "Brann", HeroType.Warrior, 900, 14, DateTime.Now, 0, 2, 0));
            _game.Command("click CastleWindow/btn_team");
            _game.Command("click TeamWindow/btn_Team");
            _game.Command("click TeamPlayerItem0/btn_go");
            Assert.Contains("\"Brann Lv14\"", _game.Command("show TeamPlayerPopup/myTeamMateItem"));
            _game.Command("click TeamPlayerPopup/btn_close");

            // Keeps the first realm's layer so the wait below can tell when the fight has passed
            // it.
            TeamSecretInfo realm = SecretStageManager.Instance.AllSecretInfoList[0];
            int layer = realm.CurrentLayer;
            // A stage chest of the shared game's fight still waiting would pay its gold during this fight.
            foreach (EDStageChestInfo chest in EDStageChestManager.Instance.CurrentStageChestInfo.ToArray())
            {
                EDStageChestManager.Instance.UseStageChest(chest);
            }
            // Closes the popup that the used chests opened, so it does not cover the realm list.
            MMUIManager.Instance.CloseWindow("GeniusChestPopup");
            float gold = User.Me.CurHero.Gold;
            _game.Command("click SecretChooseItem(Clone)#1");
            Assert.Contains("btn_quit", _game.Command("show TeamFightWindow"));
            Assert.Equal("Brann", RoleManager.Instance.Friends[0].RoleBehaviorData.RoleName);
            // The fight starts with the chosen mate on the hero's side and four enemies.
            Assert.Equal(4, RoleManager.Instance.Enemies.Count);

            RunUntil(() => realm.CurrentLayer != layer);
            Assert.Equal(layer + 1, realm.CurrentLayer);
            // The chests were used up beforehand, so the gold must rise by exactly the realm's
            // 100.
            Assert.Equal(gold + 100, User.Me.CurHero.Gold);
            Assert.Contains("label_challengeLayer", _game.Command("show TeamWindow"));
        }
    }
}
