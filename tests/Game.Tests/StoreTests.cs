/*
 * Runs one scripted session from the hub into the store and checks the screen dumps and log:
 * buying an item for gold marks it sold out, one diamond refresh restocks and raises the next
 * price, and a second refresh the diamonds can't cover is refused.
 */
using Xunit;

namespace Game.Tests
{
    public class StoreTests
    {
        private const string Hub = "wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\n";

        [Fact]
        public void TheStoreSellsForGoldAndRefreshesForDiamondsWhileThePurseAllows()
        {
            // Aldren has 3400 gold and 120 diamonds; the first refresh costs 50, the next 100.
            var run = PlayerRun.Start(Hub + "click btn_store\nshow StoreWindow/StorePage/content/item_1\nclick item_1/btn_buy\nwait 0.3\n" +
                "show StoreWindow/StorePage\nclick btn_refresh\nshow StoreWindow/StorePage\nclick btn_refresh\nshow ShortPopUpWindow\n" +
                "show StoreWindow/StorePage/label_diamond\nquit\n");

            // Only the two plain "show StoreWindow/StorePage" commands print this header, so the
            // dump splits into three parts: the item before buying, the page after buying, and the
            // page after the first refresh with the popup and diamond label after it.
            var pages = run.Screen.Split("StorePage\n");
            Assert.Equal(3, pages.Length);
            Assert.Contains("label_name  \"Stamina potion\"", pages[0]);
            // The price is read from the item's own dump, so if it showed 400 the gold label after
            // buying must read 3000.
            var price = int.Parse(pages[0].Split("label_price  \"")[1].Split('"')[0]);
            Assert.Contains("label_gold  \"" + (3400 - price) + "\"", pages[1]);
            Assert.Contains("soldOut", pages[1].Split("item_2")[0]);
            Assert.Contains("[server] recv storeResult", run.Log);
            // The refresh brings new goods for 50 diamonds; the next one, for 100, is refused.
            var refreshed = pages[2].Split("ShortPopUpWindow");
            Assert.DoesNotContain("soldOut", refreshed[0]);
            Assert.Contains("label_refreshPrice  \"100\"", refreshed[0]);
            Assert.Contains("label_message  \"LOCAL_CS_TEXT_OLD_62\"", refreshed[1]);
            Assert.Contains("label_diamond  \"70\"", refreshed[1]);
            Assert.DoesNotContain("exception", run.Log);
        }
    }
}
