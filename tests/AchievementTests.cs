/*
 * Plays the tapper achievement from a save past the tutorial. Fifty taps fill the Tapper row, and
 * its reward pays 5 gems once. A second click on the reward button pays nothing while the row
 * shows its next tier. Row finds a row by the title text it shows and builds the path that
 * Program.Call and Program.Show are given for it.
 */
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AchievementTests
    {
        private const string Grid = "ViewManager/AchievementMenuPanelView/AchievementElementGrid";

        /// <summary>The path of the achievement row showing this title.</summary>
        private static string Row(string title)
        {
            // Only active children count, so rows hidden in the grid take no place in the
            // numbering.
            var rows = GameObject.Find(Grid).transform.Cast<Transform>().Where(t => t.gameObject.activeInHierarchy).ToList();
            var n = rows.FindIndex(t => t.Find("AchievementTitleText").GetComponent<UnityEngine.UI.Text>().text == title);
            Assert.True(n >= 0, "no achievement row " + title);
            // The place after '#' is 1-based: a title found in the third active row, say one named
            // Row, gives Grid + "/Row#3".
            return Grid + "/" + rows[n].name + "#" + (n + 1);
        }

        [Fact]
        public void TapsReachTheTapperAchievementWhoseGemsArePaidOnce()
        {
            var userService = PlayerHost.StartPastTutorial();
            for (var i = 0; i < 50; i++)
            {
                Program.Call("ViewManager/HUDView", "OnTapButtonPointerDown");
                Program.Call("ViewManager/HUDView", "OnTapButtonPointerUp");
                Engine.Run(0.2f);
            }

            Program.Call("ViewManager/HUDView", "OnAchievementButtonClick");
            var tapper = Row("Tapper");
            Assert.Contains("AmountText  text=\"50/50\"", Program.Show(tapper));
            Assert.Contains("RewardButton  button", Program.Show(tapper));

            // Gems still flying to the counter land first; the reward's gems fly too.
            Engine.Run(5);
            var gems = userService.UserData.UserGem;
            Program.Call(tapper, "OnRewardButtonClick");
            Engine.Run(5);
            Assert.Equal(gems + 5, userService.UserData.UserGem);
            // The row moves on to the next tier, whose reward is not reached yet.
            Assert.Contains("AchievementTitleText  text=\"Tapper 2\"", Program.Show(tapper));
            Assert.Contains("AmountText  text=\"50/500\"", Program.Show(tapper));

            Program.Call(tapper, "OnRewardButtonClick");
            Engine.Run(5);
            Assert.Equal(gems + 5, userService.UserData.UserGem);
        }
    }
}
