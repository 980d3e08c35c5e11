/*
 * Checks the developer tools. The back-quote key shows the dev windows. The console lists help,
 * rejects unknown words and runs commands added at runtime. The leak window counts live views, and
 * the component loader creates and deletes prefab clones.
 */
using System.Collections.Generic;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DevToolsTests
    {
        [Fact]
        public void TheToggleKeyShowsTheDevWindowsAndTheConsoleRunsTypedCommands()
        {
            PlayerHost.StartPastTutorial();
            // The console label is not drawn until the toggle key is pressed.
            Assert.DoesNotContain("DevConsole", Program.Show("Dev"));
            Program.Run("key BackQuote");
            Assert.Contains("label=\"DevConsole\"", Program.Show("Dev"));

            Program.Run("press DevConsole");
            Program.Run("type help");
            Engine.Run(0.2f);
            // The help output includes the entry for the clear command.
            Assert.Contains("label=\"[clear] = clear console result.\"", Program.Show("Dev"));

            Program.Run("type foo");
            Engine.Run(0.2f);
            Assert.Contains("Undefined Command, please type \"help\" for more information.", Program.Show("Dev"));

            var extend = GameObject.Find("Dev").GetComponent<ExtendCommand>();
            // Adding Echo succeeds, but adding echo fails, so command names are matched without
            // regard to case. The handler joins its arguments with "+".
            Assert.True(extend.AddCommand("Echo", "repeats its words.", args => new List<GUIContent> { new GUIContent(string.Join("+", args)) }));
            Assert.False(extend.AddCommand("echo", "a second echo.", args => null));
            // Typed as ECHO with arguments a and b, the command runs and prints a+b.
            Program.Run("type ECHO a b");
            Engine.Run(0.2f);
            Assert.Contains("label=\"a+b\"", Program.Show("Dev"));
            // Deleting by the lower-case name removes the command registered as Echo.
            Assert.True(extend.DelCommand("echo"));

            Program.Call("Dev", "ToggleWindow", "DevDetectLeak");
            Engine.Run(0.1f);
            // The leak window lists one live HUDView.
            Assert.Contains("label=\"IXNETEC.Views.HUDView: 1\"", Program.Show("Dev"));

            Program.Run("type clear");
            Engine.Run(0.2f);
            // After clear, the earlier input echo "> help" is gone.
            Assert.DoesNotContain("> help", Program.Show("Dev"));

            Program.Run("press DevComponentLoader");
            Program.Run("press Create");
            Program.Run("press Create");
            // Two presses make clones 001 and 002; the newest is listed first, and each has its
            // own Delete entry.
            Assert.Contains("label=\"RenderPlayerPrefab(Clone 002)\"  label=\"Delete\"  label=\"RenderPlayerPrefab(Clone 001)\"", Program.Show("Dev"));
            Assert.Contains("RenderPlayerPrefab(Clone 002)", Program.Show("CharacterCamera"));
            Program.Run("press Delete All");
            // Delete All removes every clone from under the character camera.
            Assert.DoesNotContain("RenderPlayerPrefab(Clone", Program.Show("CharacterCamera"));
        }
    }
}
