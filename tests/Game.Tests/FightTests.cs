using System.IO;
using Xunit;

namespace Game.Tests
{
    public class FightTests
    {
        [Fact]
        public void AfterEnteringANewHeroKillsTenMonstersBeatsTheBossAndMovesOn()
        {
            var world = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "worlds", "new-account.json"));
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\ntype inputNickName Zed\nclick CreateHeroWindow/btn_createHero\nwait 8\nquit\n", world);

            Assert.Equal(0, run.ExitCode);
            // Ten kills start the boss of stage 1; the win clears the stage and pays its chest,
            // whose first piece is the stage's fixed equipment (from the class's equipment table).
            Assert.Contains("IdPlay OnPassStage: 1", run.Log);
            Assert.Contains("DataAnalysis OnLevelCompleted: 1", run.Log);
            Assert.Contains("IxviVex LogStage: Normal, [{\"RewardType\":\"Equip\"", run.Log);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void AStageClearsExperienceRaisesTheHerosLevelUpToTheCap()
        {
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 9\nclick btn_heroDetail\nshow HeroDetailWindow/label_level\nquit\n");

            // Aldren (level 12, 40 experience) gets 250 from his first clear: enough for level 21 by the
            // level table, but the cap before a rebirth is 20.
            Assert.Contains("[server] recv logLevelUp {\"uuid\":\"hero-aldren\",\"from\":12,\"to\":20}", run.Log);
            Assert.Contains("label_level  \"Lv20\"", run.Screen);
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void AStageClearGivesItsChestWhichATapOpensInGeniusChestPopupAndWhichClosesItself()
        {
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 6.5\nclick clickArea\nwait 1\n" +
                "show GeniusChestPopup\nwait 4\nshow GeniusChestPopup\nquit\n");

            Assert.Equal(0, run.ExitCode);
            // Aldren's first clear (stage 25, a boss stage) gives the gold chest; its "open" animation's
            // event pays it: 50 gold, two of item 2 and 500 gold. Four seconds later it closes, and the
            // next stage's chest, if there is one yet, waits unopened.
            var shown = run.Screen.Split("GeniusChestPopup\n  bg\n");
            Assert.StartsWith("    goldChestSpine\n", shown[1]);
            Assert.Contains("sprite:dj_jb\n      label_name  \"LOCAL_CS_TEXT_OLD_47\"\n      label_num  \"x50\"", shown[1]);
            Assert.Contains("sprite:2\n      frame  sprite:kuang_1\n      label_num  \"x2\"", shown[1]);
            Assert.Contains("label_num  \"x500\"", shown[1]);
            Assert.DoesNotContain("goldChestSpine", run.Screen.Substring(run.Screen.IndexOf("x500")));
            Assert.DoesNotContain("Plate", run.Screen.Substring(run.Screen.IndexOf("x500")));
            Assert.DoesNotContain("exception", run.Log);
        }

        [Fact]
        public void ARewardQueuedBehindTheStageChestShowsWhenTheChestClosesThoughTheNextChestFollows()
        {
            // The pet draw's reward waits behind the first clear's chest; the next clears' chests
            // follow it, and the draw's popup opens over the next one.
            var run = PlayerRun.Start("wait 1.5\nclick btn_start\nwait 1\nclick hero_0\nwait 7\nclick btn_pet\nclick btn_petDrawing\n" +
                "click btn_purchaseOnce\nwait 1\nshow PetDrawingPopup\nwait 12\nshow GeniusChestPopup/bg\nshow PetDrawingPopup/btn_again\nquit\n");

            var shown = run.Screen.Split("\nbg\n");
            Assert.StartsWith("no such object: PetDrawingPopup", shown[0]);
            Assert.Contains("ChestSpine\n", shown[1]);
            Assert.EndsWith("btn_again\n", shown[1]);
            Assert.DoesNotContain("exception", run.Log);
        }
    }
}
