/*
 * Drives a Player run from the title screen, through hero choice, to the castle's purchase page,
 * taps buy on the diamond product and checks both the screen and the log.
 */
using Xunit;

namespace Game.Tests
{
    public class PurchaseTests
    {
        [Fact]
        public void ADiamondProductGoesToTheBillingAndNothingIsBought()
        {
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\nshow CastleWindow\nclick btn_purchase\n" +
                "show EDPurchasePopup/PurchasePage/content/product_2\nclick product_2/btn_buy\nwait 0.3\nshow ShortPopUpWindow\n" +
                "show EDPurchasePopup/PurchasePage/label_purchaseValue\nquit\n");

            // Sharing is off on this platform, so the hub offers no share.
            Assert.Contains("btn_purchase", run.Screen);
            Assert.DoesNotContain("btn_share", run.Screen);
            Assert.Contains("label_diamond  \"300\"", run.Screen);
            // The product goes to billing, but after the cancel no buy reaches the server and the
            // purchase value stays 0.
            Assert.Contains("Billing: {\"ProductID\":\"DIAMOND_300\"", run.Log);
            Assert.Contains("label_message  \"Payment cancelled\"", run.Screen);
            Assert.DoesNotContain("recv buy", run.Log);
            Assert.Contains("label_purchaseValue  \"0\"", run.Screen);
        }
    }
}
