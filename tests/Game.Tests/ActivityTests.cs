using FensaVel.UI;
using IxdeZo;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class ActivityTests
    {
        private readonly GameFixture _game;

        public ActivityTests(GameFixture game)
        {
            _game = game;
        }

        [Fact]
        public void SigningInTakesTodaysPrizeOnceADay()
        {
            int honour = User.Me.CurHero.CurrentHonour;
            MMUIManager.Instance.OpenWindow("CastleWindow");
            _game.Command("click btn_signIn");
            Assert.Contains("progressText  \"0/3\"", _game.Command("show SignUpWindow"));

            _game.Command("click SignUpWindow/SignUpButton");
            _game.Session.RunFrames(0.2f);

            Assert.Contains("progressText  \"1/3\"", _game.Command("show SignUpWindow"));
            Assert.Equal(honour + 20, User.Me.CurHero.CurrentHonour);
            Assert.Contains("recv signUpData", _game.Log);

            _game.Command("click SignUpWindow/SignUpButton");

            Assert.Contains("label_message  \"You have already signed in today.\"", _game.Command("show ShortPopUpWindow"));
            Assert.Equal(honour + 20, User.Me.CurHero.CurrentHonour);
            Assert.Contains("progressText  \"1/3\"", _game.Command("show SignUpWindow"));
            MMUIManager.Instance.CloseWindow("ShortPopUpWindow");
            MMUIManager.Instance.CloseWindow("SignUpWindow");
        }
    }
}
