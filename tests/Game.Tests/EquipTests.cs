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
                "click btn_startMelt\nclick btn_yes\nshow meltPage\nshow MeltWindow/bottomButton/valueLabel\nquit\n");

            Assert.Equal(0, run.ExitCode);
            Assert.Contains("eName  \"Iron ", run.Screen);
            Assert.Contains("label_message  \"LOCAL_TEXT_CS_499\"", run.Screen);
            Assert.Contains("valueLabel  \"5\"", run.Screen);
            Assert.Contains("label_message  \"LOCAL_CS_TEXT_OLD_42\"", run.Screen);
            // The made piece (blue) is in the bag, marked new; melting it asks first and gives 8 back.
            Assert.Contains("EquipItem(Clone)  sprite:10", run.Screen);
            Assert.Contains("des_noEquip", run.Screen);
            Assert.Contains("valueLabel  \"13\"", run.Screen);
            Assert.DoesNotContain("exception", run.Log);
        }
    }
}
