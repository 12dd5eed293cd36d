/*
 * Drives the stage screens of the shared game, through _game.Command clicks and shows and through
 * the managers directly. The tests cover the big map and its StagePopup with rush and chest, the
 * boss challenge popup, and buying rushes and fast fights with diamonds. They also cover clearing
 * the top stage, casting a skill from the FightWindow, losing and retrying a boss fight, and a
 * world boss fight. The constructor opens CastleWindow so each test starts from the hub, and
 * Dispose restores the diamonds. One test also puts back the stage progress it changes.
 */
using System.Linq;
using FensaVel.UI;
using IxdeZo;
using IxdeZo.Data;
using IxdeZo.Role;
using IxdeZo.Skill;
using IxdeZo.Stage;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The big map, the FightWindow and its popups, reached from the hub of the shared game
    /// (Aldren, whose stage fight runs meanwhile).
    /// </summary>
    [Collection("game")]
    public class StageTests : System.IDisposable
    {
        private readonly GameFixture _game;
        /// <summary>
        /// Read when the instance is built, before the test changes it; xUnit builds one instance
        /// per test, so each test's own starting diamonds are restored.
        /// </summary>
        private readonly int _diamond = User.Me.CurHero.Diamond;

        public StageTests(GameFixture game)
        {
            _game = game;
            MMUIManager.Instance.OpenWindow("CastleWindow");
        }

        /// <summary>The other tests of the shared game read the hero's diamonds from the world.</summary>
        public void Dispose()
        {
            User.Me.CurHero.Diamond = _diamond;
        }

        /// <summary>
        /// Reaches the FightWindow by opening the map and pressing its back button, then returns
        /// the window's shown text.
        /// </summary>
        private string OpenFightWindow()
        {
            _game.Command("click CastleWindow/btn_map");
            _game.Command("click BigMapWindow/btn_back");
            return _game.Command("show FightWindow");
        }

        [Fact]
        public void TheMapOpensAClearedStagesPopupWhoseRushPaysItAndTheChestDetailPaysTheNextChest()
        {
            HeroInfo hero = User.Me.CurHero;
            var map = _game.Command("click CastleWindow/btn_map") + _game.Command("show BigMapWindow");
            // Uses the stage below CurMaxStage, a cleared one; with CurMaxStage 7, for example,
            // the popup is for Stage 6.
            int stage = (int)hero.CurMaxStage - 1;
            Assert.Contains("label_sId  \"Stage " + hero.CurMaxStage + "\"", map);

            // The map item is found through its label's text, and the click goes to the label's
            // grandparent, addressed as a path under that item's own parent.
            var label = MMUIManager.Instance.AllUIWindowInfo["BigMapWindow"].Window.gameObject.GetComponentsInChildren<UILabel>()
                .First(l => l.name == "label_sId" && l.text == "Stage " + stage);
            Transform slot = label.transform.parent.parent;
            _game.Command("click " + slot.parent.name + "/" + slot.name);
            var popup = _game.Command("show StagePopup");
            Assert.Contains("label_stageName  \"Stage " + stage + "\"", popup);
            Assert.Contains("label_bossDetail  \"Ogre  Lv" + stage + "\"", popup);

            int left = DailyDataManager.Instance.LeftStageRushTime;
            float gold = hero.Gold;
            _game.Command("click StagePopup/btn_rush");
            // A rush pays the stage's ClearGoldBonus at once and spends one daily rush;
            // StageInfoList is indexed from 0, so stage N is entry N-1.
            Assert.Equal(gold + StageManager.Instance.StageInfoList[stage - 1].ClearGoldBonus, hero.Gold);
            Assert.Contains("label_leftTime  \"" + (left - 1) + "\"", _game.Command("show BigMapWindow/label_leftTime"));

            int diamond = hero.Diamond;
            _game.Command("click btn_chest/clickArea");
            var chest = _game.Command("show StageChestDetailPopup");
            // The popup text is the assert's message, so a failure shows what was on screen.
            Assert.True(chest.Contains("label_name  \"Metal x5\""), chest);
            _game.Command("click StageChestDetailPopup/btn_get");
            // Getting the chest adds 50 diamonds and records chest 1 in StageChestGetList; the
            // popup then offers the next chest, with x100.
            Assert.Equal(diamond + 50, hero.Diamond);
            Assert.Contains(1, hero.StageChestGetList);
            var next = _game.Command("show StageChestDetailPopup");
            Assert.True(next.Contains("x100\""), next);
            _game.Command("click StageChestDetailPopup/btn_close");
            _game.Command("click StagePopup/btn_close");
            Assert.False(MMUIManager.Instance.IsWindowOpen("StagePopup"));
        }

        [Fact]
        public void TheStagePopupsBossOpensItsChallengePopupWithItsSkillsGeniusesAndModel()
        {
            _game.Command("click CastleWindow/btn_map");
            _game.Command("click MapItem1/stage1");
            string stage = _game.Command("show StagePopup/label_stageName");
            _game.Command("click StagePopup/bossHead");
            var popup = _game.Command("show ChallengeBossPopup");
            // The boss name is shown behind a colour tag.
            Assert.Contains("[E5C476FF]Ogre\"", popup);
            // stage holds the label's shown text; the part between its first quotes is the stage
            // name, which the challenge popup also shows.
            Assert.Contains(stage.Split('"')[1], popup);
            Assert.Contains("label_sName3  \"Rage\"", popup);
            Assert.Contains("label_sDetail1  \"Smash_Des\"", popup);
            // Attributes' points: HP 100 x 0.5, attack 30 x 2, armour 10 x 1.
            Assert.Contains("label_power  \"120\"", popup);
            Assert.Contains("frame  sprite:kuang_1", popup);
            Assert.Contains("EmptyGeniusItem(Clone)", popup);
            // The boss's battle model shows still: its role, AI and effects are switched off.
            var model = MMUIManager.Instance.AllUIWindowInfo["ChallengeBossPopup"].Window.gameObject.GetComponentInChildren<Monster>();
            // Both the Monster component and its RoleFxCpt must be off for this to pass.
            Assert.False(model.enabled || model.GetComponent<RoleFxCpt>().enabled);
            _game.Command("click ChallengeBossPopup/btn_challenge");
            // Challenging closes the popup, so showing it finds no object.
            Assert.Contains("no such object", _game.Command("show ChallengeBossPopup"));
        }

        [Fact]
        public void WithNoRushLeftTheRushSellsOneUpToTheDaysLimit()
        {
            HeroInfo hero = User.Me.CurHero;
            // 100 diamonds, no rushes left and a rush buy count of 1 set up the purchase.
            hero.Diamond = 100;
            DailyDataManager.Instance.LeftStageRushTime = 0;
            DailyDataManager.Instance.StageRushBuyTime_Num = 1;
            _game.Command("click CastleWindow/btn_map");
            var stage = StageManager.Instance.StageInfoList[0];
            // The StagePopup is opened directly, with the first stage's info in its hash.
            MMUIManager.Instance.OpenWindow("StagePopup", MMUIHelper.Hash("StageInfo", stage));

            _game.Command("click StagePopup/btn_rush");
            // The price is 20 diamonds; buying takes 100 down to 80 and gives one rush.
            Assert.Contains("label_price  \"20\"", _game.Command("show NormalPurchasePopup"));
            _game.Command("click NormalPurchasePopup/btn_purchase");
            Assert.Equal(80, hero.Diamond);
            Assert.Contains("label_leftTime  \"1\"", _game.Command("show BigMapWindow/label_leftTime"));

            // The second purchase of the day is the last that VIP 0 allows.
            DailyDataManager.Instance.LeftStageRushTime = 0;
            _game.Command("click StagePopup/btn_rush");
            _game.Command("click NormalPurchasePopup/btn_purchase");
            // The diamonds stay at 80 and the rushes stay at 0, so this buy is refused.
            Assert.Equal(80, hero.Diamond);
            Assert.Equal(0, DailyDataManager.Instance.LeftStageRushTime);
            // Closes the purchase popup.
            _game.Command("click NormalPurchasePopup/btn_close");
        }

        [Fact]
        public void TheTopStagesFirstClearGivesItsChestAndItsNextClearsPayAtOnce()
        {
            HeroInfo hero = User.Me.CurHero;
            // The hero's stage and the statistics' MaxStage are kept so they can be put back at
            // the end.
            int stage = hero.CurMaxStage, maxStage = GameStatisticsData.Instance.MaxStage;
            var chests = EDStageChestManager.Instance.CurrentStageChestInfo;
            // top is the number of stages, so the last stage's number equals it.
            int top = StageManager.Instance.StageInfoList.Count;
            // The hero has reached the top stage and not yet cleared it.
            hero.CurMaxStage = top;
            GameStatisticsData.Instance.MaxStage = top;
            StageManager.Instance.Refresh();

            // The first clear of the top stage adds a chest whose Id is that stage's number.
            StageManager.Instance.OnStageClear();
            Assert.Equal(top, chests[chests.Count - 1].Id);
            int waiting = chests.Count;
            float gold = hero.Gold;
            // A second clear adds no chest but pays gold, and the hero stays at the top stage
            // instead of passing it.
            StageManager.Instance.OnStageClear();
            Assert.Equal(waiting, chests.Count);
            Assert.True(hero.Gold > gold);
            Assert.Equal(top, hero.CurMaxStage);

            // The shared game's fight goes on from where it was.
            hero.CurMaxStage = stage;
            GameStatisticsData.Instance.MaxStage = maxStage;
            // Refresh follows the restore, just as it followed the move to the top.
            StageManager.Instance.Refresh();
        }

        [Fact]
        public void ASkillButtonCastsItsSkillShowsTheCoolDownAndRefusesASecondTap()
        {
            HeroInfo hero = User.Me.CurHero;
            // The first skill in the local data goes into SkillSlotInfo[1].
            var skill = new SkillInfo(LocalData.Instance.SkillDataList[0]);
            hero.SkillList.Add(skill);
            hero.SkillSlotInfo[1] = skill;
            // The next monster's fight takes the slotted skill.
            for (int i = 0; i < 20 && RoleDataManager.Me.Skills.Count == 0; i++)
            {
                // Up to 20 steps of 0.5 s, 10 s in all, wait for the fight to pick up the skill.
                _game.Session.RunFrames(0.5f);
            }
            Assert.Contains("skillName  \"Cleave\"", OpenFightWindow());

            int casts = 0;
            MessageManager.Instance.AddListener((key, hash) => { if (key == "SkillCastSuccess") casts++; }, "Data");
            RoleSkillData roleSkill = RoleDataManager.Me.Skills[0];
            _game.Command("click FightWindow/btn_skill1");
            Assert.Equal(1, casts);
            // A cast starts a cool-down with between 2.5 and 3 s remaining.
            Assert.InRange(roleSkill.SkillCDRemain, 2.5f, 3f);

            _game.Session.RunFrames(0.5f);
            // After 0.5 s, the button's cool-down text begins with 2.
            Assert.Contains("skillCD  \"2.", _game.Command("show FightWindow/btn_skill1"));
            float remain = roleSkill.SkillCDRemain;
            _game.Command("click FightWindow/btn_skill1");
            Assert.Equal(1, casts);
            // A tap during the cool-down casts nothing, and the timer can only have fallen, not
            // reset.
            Assert.True(roleSkill.SkillCDRemain <= remain);
        }

        [Fact]
        public void ALostBossFightShowsTheTipAndTheChallengeButtonFightsTheBossAgain()
        {
            HeroInfo hero = User.Me.CurHero;
            OpenFightWindow();
            // With 9 kills set, the loop below runs frames until the stage state is ChallengeBoss,
            // for at most 10 s.
            StageManager.Instance.mKilledInStage = 9;
            for (int i = 0; i < 20 && StageStateManager.Instance.CurStageState != EStageState.ChallengeBoss; i++)
            {
                _game.Session.RunFrames(0.5f);
            }
            int stage = (int)hero.CurMaxStage;
            // Damage of float.MaxValue kills the hero and loses the boss fight.
            RoleManager.Instance.Me.TakeDamage(float.MaxValue);

            var shown = _game.Command("show FightWindow");
            Assert.Contains("StageFailSoftTip", shown);
            Assert.DoesNotContain("btn_challengeBoss  (disabled)", shown);
            // After the loss, the stage is back in Prepare with auto challenge off, the tip shown
            // and the challenge button enabled.
            Assert.Equal(EStageState.Prepare, StageStateManager.Instance.CurStageState);
            Assert.False(StageManager.Instance.isAutoChallenge);

            _game.Command("click StageFailSoftTip/btn_confirm");
            _game.Command("click ChallengeBossState/btn_challengeBoss");
            Assert.Equal(EStageState.ChallengeBoss, StageStateManager.Instance.CurStageState);
            // While the boss fight runs, its button is disabled.
            Assert.Contains("btn_challengeBoss  (disabled)", _game.Command("show FightWindow"));
            for (int i = 0; i < 20 && hero.CurMaxStage == stage; i++)
            {
                _game.Session.RunFrames(0.5f);
            }
            // Winning the retry raises CurMaxStage by one and turns auto challenge back on.
            Assert.Equal(stage + 1, (int)hero.CurMaxStage);
            Assert.True(StageManager.Instance.isAutoChallenge);
        }

        [Fact]
        public void AFastFightPaysTwoHoursOfTheStageAndStopsAtTheDaysLimit()
        {
            HeroInfo hero = User.Me.CurHero;
            hero.Diamond = 100;
            OpenFightWindow();
            _game.Command("click FightWindow/btn_fastFight");
            // The first fast fight of the day costs 0 diamonds.
            Assert.Contains("label_value  \"0\"", _game.Command("show FastFightPopup"));

            float gold = hero.Gold;
            StageInfo stage = StageManager.Instance.CurrentStage;
            _game.Command("click FastFightPopup/btn_purchase");
            var bonus = _game.Command("show OfflineBonusPopup");
            // Two hours are paid as 120 times ClearGoldBonus; a bonus of 10, for example, gives
            // 1200 gold.
            Assert.Contains("label_gold  \"" + stage.ClearGoldBonus * 120 + "\"", bonus);
            Assert.Contains("label_stage  \"" + stage.LocalName + "\"", bonus);
            Assert.Equal(gold + stage.ClearGoldBonus * 120, hero.Gold);
            _game.Command("click OfflineBonusPopup/btn_ok");

            // The second fast fight costs 50, taking 100 diamonds down to 50.
            Assert.Contains("label_value  \"50\"", _game.Command("show FastFightPopup"));
            _game.Command("click FastFightPopup/btn_purchase");
            Assert.Equal(50, hero.Diamond);
            _game.Command("click OfflineBonusPopup/btn_ok");

            // VIP 0 allows two fast fights a day.
            _game.Command("click FastFightPopup/btn_purchase");
            // The third is refused: the diamonds stay at 50, the count stays at 2 and no bonus
            // popup opens.
            Assert.Equal(50, hero.Diamond);
            Assert.Equal(2, DailyDataManager.Instance.FastFightTime_Num);
            Assert.Contains("no such object", _game.Command("show OfflineBonusPopup"));
        }

        [Fact]
        public void AWorldBossFightCountsTheHerosDamageAndEndsByUploadingIt()
        {
            // A level 1 world boss is selected; that level is the bossID in the upload checked
            // below.
            WorldBossManager.Instance.CurSelectWorldBoss = new WorldBossInfo(new WorldBossData { LevelID = 1 });
            bool cleared = false, bossFightAfter = true;
            // Read at the clear: the stage's own boss may start on later frames of a shared game.
            MessageManager.Instance.AddListener((key, hash) => { if (key == "WorldBossClear") { cleared = true; bossFightAfter = StageShell.Instance.FightAnyBoss; } }, "Stage");

            // Starting the fight opens the FightWindow at once.
            StageShell.Instance.StartWorldBossFight();
            Assert.True(MMUIManager.Instance.IsWindowOpen("FightWindow"));
            for (int i = 0; i < 20 && !cleared; i++)
            {
                _game.Session.RunFrames(0.5f);
            }
            Assert.True(cleared);
            // At the end, the manager's damage count reads 0, while the uploaded damage in the log
            // is above 0.
            Assert.Equal(0f, (float)WorldBossManager.Instance.LastFightDamageCount);
            Assert.Matches("recv worldBossFightDamageData \\{\"myUUID\":\"hero-aldren\",\"damage\":\"[1-9][0-9.]*\",\"bossID\":\"1\"\\}", _game.Log);
            // FightAnyBoss was already false when WorldBossClear came, so the boss fight ended
            // with the clear.
            Assert.False(bossFightAfter);
        }
    }
}
