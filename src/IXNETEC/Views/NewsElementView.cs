/*
 * Renders one news record. The translated template has its placeholders filled from the record and
 * the user data, an image is chosen from whichever linked object exists, and the age is shown
 * relative to the current game time. The Go button opens the linked investment when the user owns
 * it.
 */
using Melsatra;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class NewsElementView : BaseElementView
    {
        public UserNewsRecord UserNewsRecord { get; set; }
        public LayoutElement LayoutElement;
        public Image NewsBg;
        public Image NewsImage;
        public Text NewsDescriptionText;
        public Text NewsTimeText;

        public void Init(UserNewsRecord userNewsRecord)
        {
            UserNewsRecord = userNewsRecord;

            string rawNews = UserService.GetTranslatedNewMessage(UserNewsRecord.News.Description);
            rawNews = rawNews.Replace("[PLAYER_NAME]", UserService.UserData.PlayerName);
            var trader = UserService.GetTrader(UserNewsRecord.TraderId);
            // Trader, decoration and investment names replace their placeholders only when the
            // lookup finds the object; a missing one leaves its tag in the text.
            if (trader != null)
            {
                rawNews = rawNews.Replace("[TRADER_NAME]", UserService.GetTranslatedNewMessage(trader.Name));
            }
            var decoration = UserService.GetDecoration(UserNewsRecord.DecorationId);
            if (decoration != null)
            {
                rawNews = rawNews.Replace("[DECORATION_NAME]", UserService.GetTranslatedNewMessage(decoration.Name));
            }
            var investment = UserService.GetPlayerInvestment(UserNewsRecord.InvestmentId);
            if (investment != null)
            {
                rawNews = rawNews.Replace("[INVESTMENT_NAME]", UserService.GetTranslatedNewMessage(investment.InvestmentName));
            }
            rawNews = rawNews.Replace("[INVESTMENT_AMOUNT]", UserNewsRecord.InvestmentAmount.ToString());
            rawNews = rawNews.Replace("[INDEXPRICE]", UserNewsRecord.IndexPrice.ToString());
            // The future point is one step past IndexPredictPoint, counted in chart refresh
            // intervals. For example, point 2 with an interval of 60 gives 180 for the timer text.
            rawNews = rawNews.Replace("[FUTUREPOINT]", Converters.UnitTimerText((UserNewsRecord.IndexPredictPoint + 1) * UserService.GeneralConfig.IndexChartRefreshInterval, true, 1));
            NewsDescriptionText.text = rawNews;

            NewsBg.gameObject.SetActive(false);
            // The image comes from the trader first, then the decoration, then the investment,
            // then the generic news icon. Only the investment case uses the framed background.
            if (trader != null)
            {
                NewsImage.sprite = ViewManager.MapAtlas.GetSprite("trader_" + trader.TraderId + "_head_front_1");
            }
            else if (decoration != null)
            {
                NewsImage.sprite = ViewManager.GetDecorationSprite(decoration);
            }
            else if (investment != null)
            {
                NewsBg.gameObject.SetActive(true);
                NewsBg.sprite = ViewManager.UIAtlas.GetSprite(string.Format("button_frame_bg_{0}", investment.InvestmentType.ToLower()));
                NewsImage.sprite = ViewManager.IconAtlas.GetSprite(investment.Icon);
            }
            else
            {
                NewsImage.sprite = ViewManager.UIAtlas.GetSprite("icon_newsfeed");
            }
            if (trader != null || decoration != null)
            {
                // Trader and decoration sprites are fitted within 24 by 24, while icons are set to
                // exactly 24 by 24.
                NewsImage.GetComponent<RectTransform>().SetSize(NewsImage.sprite.GetSpriteResize(24, 24));
            }
            else
            {
                NewsImage.GetComponent<RectTransform>().SetSize(Vector2.one * 24);
            }
            // The age is the game-time difference, cast to int.
            NewsTimeText.text = Converters.UnitTimerText((int)(UserService.CurrentGameTime - userNewsRecord.PublishGameTime), false, 1) + " ago";

            // An empty description hides the element.
            gameObject.SetActive(!string.IsNullOrEmpty(NewsDescriptionText.text));
        }

        public void UpdateLayoutElement()
        {

            // preferredHeight is current only after a canvas update, which NewsMenuPanelView
            // forces before calling this. The minimum height is that text height plus 30.
            LayoutElement.minHeight = NewsDescriptionText.preferredHeight + 30;
        }

        public void OnGoButtonClick()
        {
            var userInvestment = UserService.GetUserPlayerInvestment(UserNewsRecord.InvestmentId);
            // Nothing happens, not even a sound, when the user holds no investment with this id.
            if (userInvestment != null)
            {
                SoundManager.PlayButtonGeneral();
                ViewManager.PlayerInvestmentPanelView.Show();
                ViewManager.PlayerInvestmentPanelView.Init(userInvestment, PlayerInvestmentPanelView.InvestmentDetail.None, true);
            }
        }

        public void OnShareButtonClick()
        {
            SoundManager.PlayButtonGeneral();
        }
    }
}
