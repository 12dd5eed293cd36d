/*
 * Starts a month-card purchase in the shared game and checks that the request reaches the billing
 * log while the cancelled payment changes nothing: no buy reaches the server log, the purchase
 * count stays the same and the hero does not become a month-card user.
 */
using IxdeZo.Data;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class BillingTests
    {
        private readonly GameFixture _game;

        public BillingTests(GameFixture game)
        {
            _game = game;
        }

        [Fact]
        public void APurchaseReachesTheBillingAndIsNotPaid()
        {
            var card = MonthCardManager.Instance.MonthCardPurchaseInfo;
            var times = card.PurchaseTimes;

            SDKPayMentManager.Instance.StartPurchase(card);
            // Runs 0.2 seconds of frames so the payment's answer can arrive.
            _game.Session.RunFrames(0.2f);

            Assert.Contains("Billing: {\"ProductID\":\"MONTHCARD\"", _game.Log);
            Assert.Contains("label_message  \"Payment cancelled\"", _game.Command("show ShortPopUpWindow"));
            Assert.DoesNotContain("recv buy", _game.Log);
            Assert.Equal(times, card.PurchaseTimes);
            Assert.False(MonthCardManager.Instance.IsMonthCardUser);
        }
    }
}
