using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TradersAtWorkTests
    {
        /// <summary>The first coin draw (free) hires the first trader to the first free desk.</summary>
        internal static IXNETEC.Business.UserTrader HireFirstTrader(IXNETEC.Services.UserService userService)
        {
            Program.Call("ViewManager/MenuButtonView", "OnTraderButtonClick");
            Program.Call("ViewManager/TraderMenuPanelView", "OnHireTraderButtonClick");
            Program.Call("ViewManager/TraderCollectionPanelView", "OnGetchaCoinButtonClick");
            Engine.Run(1);
            return userService.GetUserTraderByTraderId(userService.InitialConfig.FirstGetchaTraderId);
        }

        [Fact]
        public void ATraderAtHisDeskEarnsCoinsAndBooksOnHisPeriodsThenFallsAsleepTillTheCeoTaps()
        {
            var userService = PlayerHost.StartPastTutorial();
            var trader = HireFirstTrader(userService);
            Assert.NotNull(Program.Find("ViewManager/CharacterListView/TraderViewPrefab(Clone)"));

            // He first takes a buy offer to the front; back at his desk, each period pays. The periods
            // count only while he sits at work, so the books (every 10 s) may take more than one stay.
            PlayerHost.RunUntil(() => trader.ActionType == "Idle", 150);
            var coins = userService.GetCurrentCoin();
            PlayerHost.RunUntil(() => userService.GetCurrentCoin() > coins, 60);
            Assert.Equal(coins + (long)trader.EarnCoin, userService.GetCurrentCoin());
            var books = userService.GetCurrentLearning();
            PlayerHost.RunUntil(() => userService.GetCurrentLearning() > books, 240);
            Assert.Equal(books + 1, userService.GetCurrentLearning());
            // The HUD refreshes its coins on its fixed steps.
            PlayerHost.RunUntil(() => Program.Show("ViewManager/HUDView").Contains("CoinText  text=\"" + Converters.ShortenNumberText(userService.GetCurrentCoin()) + "\""), 1);

            // With no tap for the sleep cooldown he nods off at his desk and earns nothing; a tap wakes him.
            PlayerHost.RunUntil(() => trader.ActionType == "IdleSleep", 240);
            coins = userService.GetCurrentCoin();
            Engine.Run(trader.Trader.EarnCoinPeriod * 2);
            Assert.Equal("IdleSleep", trader.ActionType);
            Assert.Equal(coins, userService.GetCurrentCoin());
            Program.Run("tap ViewManager/HUDView/TapButton");
            PlayerHost.RunUntil(() => trader.ActionType == "IdleAwake", 10);
        }

        [Fact]
        public void AMajorTradeBuffMultipliesWhatATapEarns()
        {
            var userService = PlayerHost.StartPastTutorial();
            var coins = userService.GetCurrentCoin();
            var perTap = (long)userService.CoinTap.CurrentSkillUpgrade.Amount;

            // The developer's key chord M+T adds a Major Trade buff of 1000 for a minute.
            Program.Run("key M T");
            Assert.Contains("BuffText", Program.Show("ViewManager/HUDView"));
            Program.Run("tap ViewManager/HUDView/TapButton");
            Engine.Run(3);

            Assert.Equal(coins + perTap * (1 + 1000), userService.GetCurrentCoin());
        }
    }
}
