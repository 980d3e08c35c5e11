using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scene, SC and PlayerPrefs are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Starts the Player's scene in process on a fresh install folder.</summary>
    public static class PlayerHost
    {
        public static string Start(string dataDir = null)
        {
            dataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
            ForgetProcessState();
            Player.Program.Start();
            // The splash scene runs first and loads the game's scene.
            RunUntil(() => GameObject.Find("ProjectRoot") != null);
            return dataDir;
        }

        /// <summary>
        /// Each test stands for a fresh start of the app: the service container, the application
        /// details registered from the scene, the DAOs' row caches, the ad bridge's tap count and the
        /// Google Play connection, which live as long as the process, are emptied.
        /// </summary>
        private static void ForgetProcessState()
        {
            ((System.Collections.IDictionary)typeof(Melsatra.SC).GetField("singletons", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
            ((System.Collections.IDictionary)typeof(Melsatra.ApplicationDetails).GetField("Presets", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
            UnityCallSDK.m_ClickTimes = 0;
            GooglePlayConnection.Instance.Disconnect();
            foreach (var dao in typeof(IXNETEC.Models.UserWorldMapDao).Assembly.GetTypes().Where(t => t.Namespace == "IXNETEC.Models"))
            {
                var cache = dao.GetField("_dbObjectDictionary", BindingFlags.Static | BindingFlags.NonPublic);
                if (cache != null) ((System.Collections.IDictionary)cache.GetValue(null)).Clear();
            }
        }

        /// <summary>Runs the action and returns the texts logged meanwhile.</summary>
        public static System.Collections.Generic.List<string> Logged(Action action)
        {
            var logged = new System.Collections.Generic.List<string>();
            Action<string, string, LogType> log = (text, trace, type) => logged.Add(text);
            Application.logMessageReceived += log;
            try
            {
                action();
            }
            finally
            {
                Application.logMessageReceived -= log;
            }
            return logged;
        }

        /// <summary>Runs frames until the condition holds; fails after the given game time.</summary>
        public static void RunUntil(Func<bool> condition, float seconds = 60f)
        {
            for (var t = 0f; t < seconds; t += Engine.FrameTime)
            {
                if (condition()) return;
                Engine.Step();
            }
            Assert.True(condition(), "not reached in " + seconds + " s of game time");
        }

        /// <summary>
        /// RunUntil, with each investor's visit (which stops the game's time until the player starts
        /// its tap event) started as the player does.
        /// </summary>
        public static void RunPlaying(Func<bool> condition, float seconds = 90f)
        {
            RunUntil(() =>
            {
                if (Player.Program.Find("ViewManager/HUDView/m_InvestorChangeView") != null) Player.Program.Call("ViewManager/HUDView", "HideInVestorChangeView");
                return condition();
            }, seconds);
        }

        /// <summary>Starts the game and runs it until ProjectRoot has finished its start.</summary>
        public static IXNETEC.Services.UserService StartGame(string dataDir = null)
        {
            Start(dataDir);
            var projectRoot = GameObject.Find("ProjectRoot").GetComponent<ProjectRoot>();
            var inited = typeof(ProjectRoot).GetField("_gameInited", BindingFlags.Instance | BindingFlags.NonPublic);
            RunUntil(() => (bool)inited.GetValue(projectRoot));
            return projectRoot.UserService;
        }

        /// <summary>
        /// Starts a cheat-enabled build on a fresh save and skips the tutorial with its own button, as a
        /// tester would: the player stands on the HUD with trader 101 hired.
        /// </summary>
        public static IXNETEC.Services.UserService StartPastTutorial()
        {
            Environment.SetEnvironmentVariable("GAME_ENABLE_CHEAT", "1");
            try
            {
                Start();
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_ENABLE_CHEAT", null);
            }
            RunUntil(() => GameObject.Find("ViewManager/TutorialListView/AskForNameDialog(Clone)") != null);
            Player.Program.Call("ViewManager/TutorialListView/AskForNameDialog(Clone)", "OnSkipTutorialButtonClick");
            Engine.Run(1);
            return Melsatra.SC.Resolve<IXNETEC.Services.UserService>();
        }
    }
}
