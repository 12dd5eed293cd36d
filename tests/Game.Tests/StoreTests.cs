using IxdeZo;
using IxdeZo.Data;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class StoreTests
    {
        private readonly GameFixture _game;

        public StoreTests(GameFixture game)
        {
            _game = game;
        }

        [Fact]
        public void TheStoreSellsForGoldAndRefreshesForDiamondsWhileThePurseAllows()
        {
            var hero = User.Me.CurHero;
            hero.Diamond = 120;
            var gold = hero.Gold;
            var good = StoreManager.Instance.AllStoreItemInfo[1];

            _game.Command("click btn_store");
            Assert.Contains("label_name  \"Stamina potion\"", _game.Command("show StoreWindow/StorePage/content/item_1"));
            _game.Command("click item_1/btn_buy");
            _game.Session.RunFrames(0.3f);
            Assert.Contains("soldOut", _game.Command("show StoreWindow/StorePage/content/item_1"));
            Assert.Equal(gold - good.Price, hero.Gold);
            Assert.Contains("recv storeResult", _game.Log);

            // The first refresh costs 50 diamonds and the next 100, more than the 70 left.
            _game.Command("click btn_refresh");
            Assert.False(StoreManager.Instance.AllStoreItemInfo[1].IsSoldOut);
            Assert.Contains("label_refreshPrice  \"100\"", _game.Command("show StoreWindow/StorePage/btn_refresh"));
            _game.Command("click btn_refresh");
            Assert.Equal(70, hero.Diamond);
            Assert.Contains("LOCAL_CS_TEXT_OLD_62", _game.Command("show ShortPopUpWindow"));

            hero.Gold = 0;
            _game.Command("click item_2/btn_buy");
            Assert.False(StoreManager.Instance.AllStoreItemInfo[2].IsSoldOut);
            hero.Gold = gold;
            _game.Command("click StorePage/btn_back");
        }
    }
}
