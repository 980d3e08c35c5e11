using System.Collections.Generic;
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
            var logged = new List<string>();
            System.Action<string, string, LogType> log = (text, trace, type) => logged.Add(text);
            Application.logMessageReceived += log;
            Program.Call("ViewManager/HUDView", "OnTapButtonPointerDown");
            Program.Call("ViewManager/HUDView", "OnTapButtonPointerUp");
            Engine.Run(0.1f);
            Application.logMessageReceived -= log;

            Assert.Contains("PopCoinEffect(Clone)", Program.Show("EffectManager/CoinPopEffectParent"));
            Assert.Contains(logged, line => line.StartsWith("AudioController: play sfx_player_tap_earn_coin_"));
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
            Assert.Contains("Hotline  text=\" \"", about);
        }
    }
}
