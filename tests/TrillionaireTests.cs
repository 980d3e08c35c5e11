/*
 * Checks that passing a trillion coins shows the trillionaire panel once and sets a saved flag,
 * and that after a restart on the same data the panel stays closed while the flag is still set.
 */
using System;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TrillionaireTests
    {
        [Fact]
        public void ReachingATrillionShowsTheTrillionairePanelOnceAndItsConfirmClosesIt()
        {
            var userService = PlayerHost.StartPastTutorial();
            // Read before quitting, so the second start loads the same saved data.
            var dataDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            // The cheat build's "earn currency" button grants a trillion coins.
            Program.Call("ViewManager/HUDView", "OnSettingButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnEarnCurrencyButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnCloseButtonClick");

            // The panel, and then its confirm button, are each given up to 10 of engine time to
            // appear after the grant.
            PlayerHost.RunUntil(() => Program.Find("ViewManager/TrillionairePanelView") != null, 10);
            Assert.True(userService.UserData.BecomeTrillionaire);
            PlayerHost.RunUntil(() => Program.Find("ViewManager/TrillionairePanelView/ConfirmButton") != null, 10);
            Program.Call("ViewManager/TrillionairePanelView", "OnConfirmButtonClick");
            Engine.Run(1);
            Assert.Null(Program.Find("ViewManager/TrillionairePanelView"));
            Program.Quit();

            PlayerHost.Start(dataDir);
            Engine.Run(10);

            Assert.Null(Program.Find("ViewManager/TrillionairePanelView"));
            Assert.True(Melsatra.SC.Resolve<IXNETEC.Services.UserService>().UserData.BecomeTrillionaire);
        }
    }
}
