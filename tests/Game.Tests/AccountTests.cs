/*
 * Checks, through the shared "game" fixture, four things: the chosen hero's data is read into
 * User.Me; values saved on this device come back when the hero is selected again; hero names are
 * checked on creation, each case with the message key it expects; and a random name is two words
 * of a name table.
 */
using FensaVel.UI;
using IxdeZo;
using IxdeZo.Data;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class AccountTests
    {
        private readonly GameFixture _game;

        public AccountTests(GameFixture game)
        {
            _game = game;
        }

        [Fact]
        public void TheChosenHerosDataIsReadIntoUserMe()
        {
            var hero = User.Me.CurHero;

            Assert.Equal(2, User.Me.HeroBaseList.Count);
            Assert.Equal("hero-aldren", hero.HeroUUID);
            Assert.Equal("Aldren", hero.UserHeroName);
            Assert.Equal(HeroType.Knight, hero.HeroType);
            // The stage fight runs from the entry, and its clears add experience and gold.
            Assert.True(hero.CurLevel >= 12);
            Assert.True(hero.Gold >= 3400f);
            Assert.Equal(120, hero.Diamond);
            Assert.Equal(150, hero.CurrentPvpRank);
            Assert.True(GameManager.IsGameStart);
        }

        [Fact]
        public void AHeroWithItsSavesOnThisDeviceReadsThemBack()
        {
            // The saves that reading back needs: tasks, upgrade and guild.
            EDTaskManager.Instance.Save();
            GuildDataManager.Instance.MyGuildGoldNumber = 250;
            UpgradeManager.Instance.currentLevel = 3;
            UpgradeManager.Instance.Save();
            // Zeroing the level after saving means the 3 asserted below can only come from the
            // save that SelectHero reads back.
            UpgradeManager.Instance.currentLevel = 0;

            AccountManager.Instance.SelectHero("hero-aldren");
            _game.Session.RunFrames(1f);

            Assert.Equal(3, (int)UpgradeManager.Instance.currentLevel);
            Assert.Equal(250, (int)GuildDataManager.Instance.MyGuildGoldNumber);
            Assert.True(MMUIManager.Instance.IsWindowOpen("CastleWindow"));
        }

        /// <summary>
        /// Each case pairs an input with the message key expected in the popup. Both 442 inputs, 13
        /// Latin letters and 11 CJK characters, expect the same key although their lengths differ.
        /// </summary>
        [Theory]
        [InlineData("", "LOCAL_TEXT_CS_439")]
        [InlineData("myadmin", "LOCAL_TEXT_CS_441")]
        [InlineData("two words", "LOCAL_TEXT_CS_441")]
        [InlineData("Thirteenchars", "LOCAL_TEXT_CS_442")]
        [InlineData("测试测试测试测试测试测", "LOCAL_TEXT_CS_442")]
        public void AHerosNameIsChecked(string heroName, string message)
        {
            MMUIManager.Instance.OpenWindow("CreateHeroWindow");
            _game.Command("type inputNickName " + heroName);
            _game.Command("click CreateHeroWindow/btn_createHero");

            Assert.Contains("label_message  \"" + message + "\"", _game.Command("show ShortPopUpWindow"));
            // Both windows are closed again, because the fixture's windows carry over to the next
            // case and to later tests.
            MMUIManager.Instance.CloseWindow("ShortPopUpWindow");
            MMUIManager.Instance.CloseWindow("CreateHeroWindow");
        }

        [Fact]
        public void ARandomNameJoinsTwoWordsOfTheNameTable()
        {
            var words = new[] { "Bran", "dor", "wyn" };

            var randomName = RandomNameManager.Instance.GenerateARandomName();

            // Passes when the name is some word of the table followed by some word of it, the same
            // word twice included. Bran with dor gives Brandor and passes, while three words such
            // as Brandorwyn fail.
            Assert.Contains(words, first => randomName.StartsWith(first) && System.Array.Exists(words, second => randomName == first + second));
        }
    }
}
