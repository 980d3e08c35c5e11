/*
 * Opens the what's-new panel from the settings and through a version change at start. It checks
 * the panel's text and banner link, and that the panel shows only once after an update.
 */
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class WhatsNewTests
    {
        [Fact]
        public void WhatsNewShowsTheRunningEventAndItsBannersOpenTheirLinks()
        {
            PlayerHost.StartPastTutorial();
            Program.Call("ViewManager/HUDView", "OnSettingButtonClick");
            Engine.Run(1);
            Program.Call("ViewManager/SettingPanelView", "OnWhatsNewClick");
            Engine.Run(1);

            var panel = Program.Show("ViewManager/WhatsNewPanelView");
            Assert.Contains("LogTitleText  text=\"Version 1.3.0\"", panel);
            Assert.Contains("TitleText  text=\"The Presidential event is here!\"", panel);

            // The banner's link opening is checked through the log captured while the call runs.
            var logged = PlayerHost.Logged(() => Program.Call("ViewManager/WhatsNewPanelView", "OnMTDBannerClick"));
            Assert.Contains("OpenURL http://m.onelink.me/a004acb3", logged);

            Program.Call("ViewManager/WhatsNewPanelView", "OnCloseButtonClick");
            Engine.Run(1);
            Assert.Null(GameObject.Find("ViewManager/WhatsNewPanelView"));
        }

        [Fact]
        public void AnUpdatedInstallShowsWhatsNewOnceItsViewsAreLoadedAndTheNextStartDoesNot()
        {
            var dataDir = PlayerHost.Start();
            PlayerHost.RunUntil(() => GameObject.Find("ViewManager/HUDView/CoinText") != null);
            Program.Quit();
            // The install last ran an older version.
            PlayerPrefs.SetString("ixnetec_app_version", "1.2.5");
            // Saved now, so the next start reads the older version.
            PlayerPrefs.Save();

            PlayerHost.Start(dataDir);
            PlayerHost.RunUntil(() => GameObject.Find("ViewManager/WhatsNewPanelView") != null);
            // The panel waits for loading to finish and appears only after the loading screen is
            // gone.
            Assert.Null(GameObject.Find("ViewManager/LoadingScreen"));
            Program.Call("ViewManager/WhatsNewPanelView", "OnCloseButtonClick");
            Engine.Run(1);
            Assert.Null(GameObject.Find("ViewManager/WhatsNewPanelView"));
            Program.Quit();

            // The third start keeps the stored prefs as they are, and the panel does not return.
            PlayerHost.Start(dataDir);
            PlayerHost.RunUntil(() => GameObject.Find("ViewManager/HUDView/CoinText") != null);
            Engine.Run(2);
            Assert.Null(GameObject.Find("ViewManager/WhatsNewPanelView"));
        }
    }
}
