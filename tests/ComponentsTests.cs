/*
 * Drives the running game through Program and Engine and checks what the scene shows: the scene
 * cycle from splash to game, a tap's coin effect and sound, the settings About page, and a hired
 * trader's walk between his seat and the boss. Each test starts a player, acts through view
 * methods or game calls, and runs game time. It then inspects objects, components or the log.
 */
using System.Linq;
using IXNETEC.Views;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ComponentsTests
    {
        [Fact]
        public void TheSplashLoadsTheGameSceneAndTheLevelLoaderCyclesThroughTheBuild()
        {
            PlayerHost.Start();
            Assert.Null(GameObject.Find("Opening"));
            Assert.Equal("MainScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

            // After one step the Opening object is back and ProjectRoot is gone. Within 10 seconds
            // of game time ProjectRoot returns with build index 1 active.
            LevelLoader.Instance.loadNextLevel();
            Engine.Step();
            Assert.NotNull(GameObject.Find("Opening"));
            Assert.Null(GameObject.Find("ProjectRoot"));

            PlayerHost.RunUntil(() => GameObject.Find("ProjectRoot") != null, 10f);
            Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        }

        [Fact]
        public void ATapPopsACoinEffectThatFinishesAndPlaysItsSound()
        {
            PlayerHost.StartPastTutorial();
            var logged = PlayerHost.Logged(() =>
            {
                Program.Call("ViewManager/HUDView", "OnTapButtonPointerDown");
                Program.Call("ViewManager/HUDView", "OnTapButtonPointerUp");
                Engine.Run(0.1f);
            });

            Assert.Contains("PopCoinEffect(Clone)", Program.Show("EffectManager/CoinPopEffectParent"));
            Assert.Contains(logged, line => line.StartsWith("AudioController: play sfx_player_tap_earn_coin_"));
            // The effect is present 0.1 seconds after the tap and is gone 3 seconds later.
            Engine.Run(3);
            Assert.DoesNotContain("PopCoinEffect(Clone)", Program.Show("EffectManager/CoinPopEffectParent"));
        }

        [Fact]
        public void TheSettingsAboutPageShowsThePublisherAndHidesTheHotlineThePlatformTurnsOff()
        {
            PlayerHost.StartPastTutorial();
            Program.Call("ViewManager/HUDView", "OnSettingButtonClick");
            Engine.Run(1);

            var about = Program.Show("ViewManager/SettingPanelView/About");
            Assert.Contains("companyName  text=\"公司名称：\"", about);
            // The hotline's text is a single space rather than a number.
            Assert.Contains("Hotline  text=\" \"", about);
        }

        [Fact]
        public void AHiredTraderWalksFromHisDeskToTheBossWithAnOfferAndBack()
        {
            var userService = PlayerHost.StartPastTutorial();
            var trader = TradersAtWorkTests.HireFirstTrader(userService);
            var view = Program.Find("ViewManager/CharacterListView/TraderViewPrefab(Clone)").GetComponent<TraderView>();
            var spots = GameObject.Find("ViewManager/CharacterListView/AnimationSpotContainer").GetComponentsInChildren<IsoSpot>();

            PlayerHost.RunUntil(() => trader.ActionType == "BuyRecommend", 30);
            // Each wait is followed by one more second so the trader ends his walk before his
            // position is compared to the spot's.
            Engine.Run(1);
            Assert.Equal(spots.Single(s => s.name == "BuySpot").Position, view.IsoObject.Position);

            PlayerHost.RunUntil(() => trader.ActionType == "Idle", 150);
            Engine.Run(1);
            Assert.Contains(spots.Where(s => s.name.StartsWith("SeatSpot_")), s => s.Position == view.IsoObject.Position);
        }
    }
}
