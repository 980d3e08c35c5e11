using System;
using System.IO;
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
            Player.Program.Start();
            return dataDir;
        }
    }
}
