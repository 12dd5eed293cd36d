/*
 * Plays two sessions through the hub's month card popup. Without a card, the buy button sends a
 * billing request for MONTHCARD that ends cancelled, and the popup still offers only buying. In
 * the second session a world edited so the hero holds a card shows a get button, which sends
 * receiveMonthCard, after which the card shows got instead.
 */
using System;
using System.IO;
using Xunit;

namespace Game.Tests
{
    public class MonthCardTests
    {
        private const string Hub = "wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 1\n";

        [Fact]
        public void TheMonthCardIsNotBought()
        {
            var run = PlayerRun.Start(Hub + "click btn_monthcard\nshow MonthCardPopup/monthCard\nclick monthCard/btn_buy\nwait 0.3\n" +
                "show ShortPopUpWindow\nshow MonthCardPopup/monthCard\nquit\n");

            Assert.Contains("label_reward  \"Diamond x100, Honour x500\"", run.Screen);
            Assert.Contains("Billing: {\"ProductID\":\"MONTHCARD\"", run.Log);
            Assert.Contains("label_message  \"Payment cancelled\"", run.Screen);
            Assert.DoesNotContain("btn_get", run.Screen);
            // btn_buy appears twice, once in each show of the card, so no purchase changed the
            // popup.
            Assert.Equal(2, run.Screen.Split("btn_buy").Length - 1);
        }

        [Fact]
        public void AHeldMonthCardGivesItsDailyRewardOnce()
        {
            // The world, set here by the test alone, says the hero holds a month card.
            var world = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "world.json"))
                .Replace("\"isMonthCardUser\": false", "\"isMonthCardUser\": true");
            var run = PlayerRun.Start(Hub + "click btn_monthcard\nshow MonthCardPopup/monthCard\nclick monthCard/btn_get\nwait 0.5\n" +
                "show MonthCardPopup/monthCard\nquit\n", world);

            // cards[1] is the card shown before the get click and cards[2] the one shown after it.
            var cards = run.Screen.Split("monthCard\n");
            Assert.Contains("btn_get", cards[1]);
            Assert.Contains("[server] recv receiveMonthCard", run.Log);
            Assert.Contains("got", cards[2]);
            Assert.DoesNotContain("btn_get", cards[2]);
            Assert.DoesNotContain("exception", run.Log);
        }
    }
}
