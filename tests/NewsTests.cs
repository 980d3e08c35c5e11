using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class NewsTests
    {
        private const string Row = "ViewManager/NewsMenuPanelView/NewsElementGrid/NewsElementPrefab(Clone)";

        [Fact]
        public void NewsIsListedNewestFirstAndInvestmentNewsGoesToTheInvestment()
        {
            var userService = PlayerHost.StartPastTutorial();
            // Hiring a trader makes the news; a second piece follows, as the news timer draws one.
            Program.Call("ViewManager/MenuButtonView", "OnTraderButtonClick");
            Program.Call("ViewManager/TraderMenuPanelView", "OnHireTraderButtonClick");
            Program.Call("ViewManager/TraderCollectionPanelView", "OnGetchaCoinButtonClick");
            Engine.Run(2);
            userService.PushNews("OwnedPlayerInvestment");

            Program.Call("ViewManager/HUDView", "OnNewsButtonClick");
            Assert.Contains("NewsDescriptionText  text=\"Acme Corp", Program.Show(Row + "#1"));
            Assert.Matches("NewsDescriptionText  text=\"[A-Z][^\"]* joins ", Program.Show(Row + "#2"));

            // A trader's news goes nowhere; an investment's opens that investment.
            Program.Call(Row + "#2", "OnGoButtonClick");
            Assert.Null(GameObject.Find("ViewManager/PlayerInvestmentPanelView"));
            Program.Call(Row + "#1", "OnGoButtonClick");
            Assert.NotNull(GameObject.Find("ViewManager/PlayerInvestmentPanelView"));

            // When its news comes up, the investment's panel shows it, and again when opened anew.
            PlayerHost.RunUntil(() => userService.GetUserPlayerInvestment(201).News != null);
            Assert.Contains("NewsText  text=\"Acme Corp", Program.Show("ViewManager/PlayerInvestmentPanelView"));
            Program.Call("ViewManager/PlayerInvestmentPanelView", "OnCloseButtonClick");
            Program.Call(Row + "#1", "OnGoButtonClick");
            Assert.Contains("NewsText  text=\"Acme Corp", Program.Show("ViewManager/PlayerInvestmentPanelView"));
        }
    }
}
