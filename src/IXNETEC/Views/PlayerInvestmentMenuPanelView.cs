using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using DG.Tweening;
using Melsatra;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    /// <summary>
    /// Bottom menu listing the player's owned investments on the current world map, one
    /// PlayerInvestmentElementView per holding, with their total value and the button that opens the
    /// buy panel. A long press on a row previews its price chart.
    /// </summary>
    public class PlayerInvestmentMenuPanelView : BaseBottomPanelView, IForceTouchController
    {
        public List<PlayerInvestmentElementView> List = new List<PlayerInvestmentElementView>();
        public LayoutGroup Grid;
        public GameObject PlayerInvestmentElementPrefab;
        public Text TotalValueText;
        public Image ImageCoinIcon;
        public Image InvestmentIcon1;
        public Image InvestmentIcon2;
        public Image InvestmentIcon3;
        public Image TextSprite;
        public Text TextTitle;
        public Chart Chart;
        public Image ChartBackgroundImage;

        private ForceTouchChartDisplayer _currentForceTouchTarget = null;

        /// <summary>
        /// Brings the rows in line with the owned holdings of the current map: rows of holdings sold
        /// or on another map go, kept rows resubscribe (Close released them), and new holdings get a
        /// row. While open, the owned list's changes add and remove rows.
        /// </summary>
        public void Init()
        {
            var owned = GetOwnedList();
            foreach (PlayerInvestmentElementView view in List.Where(x => !owned.Contains(x.UserPlayerInvestment)).ToList())
            {
                RemoveElementView(view);
            }
            foreach (PlayerInvestmentElementView view in List)
            {
                // Resubscribe adds to what the row holds, so anything left is dropped first.
                view.ClearDisposables();
                view.Resubscribe();
            }
            foreach (UserPlayerInvestment userPlayerInvestment in owned.Where(x => !List.Any(v => v.UserPlayerInvestment == x)).ToList())
            {
                List.Add(CreateElementView(userPlayerInvestment));
            }

            AddDisposable(CollectionWeakSubscription.Subscribe(UserService.OwnedPlayerInvestmentList, OnOwnedPlayerInvestmentChanged));

            ImageCoinIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCoinIconName(0));
            RefreshTotalValue();
            AnimatedBuyInvestmentButton();

            var rectTransform = Grid.GetComponent<RectTransform>();
            // Each open starts at the top of the list.
            rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, 0);

            UpdateTranslateText();
        }

        private List<UserPlayerInvestment> GetOwnedList()
        {
            return UserService.OwnedPlayerInvestmentList.Where(x => x.PlayerInvestment.WorldMapId == UserService.GetCurrentWorldMapId()).ToList();
        }

        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();
            UpdateTitle();
            foreach (PlayerInvestmentElementView view in List)
            {
                view.UpdateTranslateText();
            }
        }

        private void UpdateTitle()
        {
            // English shows the title as an image, other languages as text.
            TextTitle.gameObject.SetActive(!UserService.IsEnglish());
            TextSprite.gameObject.SetActive(UserService.IsEnglish());
        }

        /// <summary>
        /// A first purchase adds the holding to the owned list and selling the last lot removes it;
        /// the rows follow. Holdings of another map get no row.
        /// </summary>
        public void OnOwnedPlayerInvestmentChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (UserPlayerInvestment userPlayerInvestment in e.NewItems)
                    {
                        if (userPlayerInvestment.PlayerInvestment.WorldMapId == UserService.GetCurrentWorldMapId() && !List.Any(x => x.UserPlayerInvestment == userPlayerInvestment))
                        {
                            List.Add(CreateElementView(userPlayerInvestment));
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (UserPlayerInvestment userPlayerInvestment in e.OldItems)
                    {
                        var view = List.FirstOrDefault(x => x.UserPlayerInvestment.InvestmentId == userPlayerInvestment.InvestmentId);
                        if (view != null)
                        {
                            RemoveElementView(view);
                        }
                    }
                    break;
            }

            RefreshTotalValue();
        }

        public void RefreshTotalValue()
        {
            TotalValueText.text = Converters.ShortenNumberText(UserService.GetTotalPlayerInvestmentValue());
        }

        /// <summary>
        /// The button shows a random stock, bond and artifact of the current map, sliding up 50 units
        /// back into place with delays of 0, 0.1 and 0.2 seconds. A type the map lacks hides its icon.
        /// </summary>
        private void AnimatedBuyInvestmentButton()
        {
            int worldMapId = UserService.GetCurrentWorldMapId();
            AssignInvestmentIcon(InvestmentIcon2, UserService.GetRandomPlayerInvestment("Stock", worldMapId));
            AssignInvestmentIcon(InvestmentIcon1, UserService.GetRandomPlayerInvestment("Bond", worldMapId));
            AssignInvestmentIcon(InvestmentIcon3, UserService.GetRandomPlayerInvestment("Artifact", worldMapId));
            InvestmentIcon2.rectTransform.anchoredPosition = new Vector2(InvestmentIcon2.rectTransform.anchoredPosition.x, InvestmentIcon2.rectTransform.anchoredPosition.y - 50);
            InvestmentIcon2.rectTransform.DOAnchorPos(new Vector2(InvestmentIcon2.rectTransform.anchoredPosition.x, InvestmentIcon2.rectTransform.anchoredPosition.y + 50), 0.2f);
            InvestmentIcon1.rectTransform.anchoredPosition = new Vector2(InvestmentIcon1.rectTransform.anchoredPosition.x + 6, InvestmentIcon1.rectTransform.anchoredPosition.y - 50);
            InvestmentIcon1.rectTransform.DOAnchorPos(new Vector2(InvestmentIcon1.rectTransform.anchoredPosition.x - 6, InvestmentIcon1.rectTransform.anchoredPosition.y + 50), 0.2f).SetDelay(0.1f);
            InvestmentIcon3.rectTransform.anchoredPosition = new Vector2(InvestmentIcon3.rectTransform.anchoredPosition.x - 6, InvestmentIcon3.rectTransform.anchoredPosition.y - 50);
            InvestmentIcon3.rectTransform.DOAnchorPos(new Vector2(InvestmentIcon3.rectTransform.anchoredPosition.x + 6, InvestmentIcon3.rectTransform.anchoredPosition.y + 50), 0.2f).SetDelay(0.2f);
        }

        private void AssignInvestmentIcon(Image icon, PlayerInvestment playerInvestment)
        {
            icon.gameObject.SetActive(playerInvestment != null);
            if (playerInvestment != null)
            {
                icon.sprite = ViewManager.IconAtlas.GetSprite(playerInvestment.Icon);
            }
        }

        /// <summary>
        /// Rows get the shared chart for their long-press preview; a plain tap opens the holding's
        /// detail.
        /// </summary>
        public PlayerInvestmentElementView CreateElementView(UserPlayerInvestment userPlayerInvestment)
        {
            var go = Instantiate(PlayerInvestmentElementPrefab);
            go.transform.SetParent(Grid.transform);
            go.transform.localScale = Vector3.one;
            var view = go.GetComponent<PlayerInvestmentElementView>();
            view.Init(userPlayerInvestment);
            ForceTouchChartDisplayer fcd = go.GetComponent<ForceTouchChartDisplayer>();
            if (fcd != null)
            {
                fcd.Init(Chart, ChartBackgroundImage, view.GetChartData, view.OnInvestmentButtonClick, this);
            }
            return view;
        }

        private void RemoveElementView(PlayerInvestmentElementView view)
        {
            List.Remove(view);
            view.ClearDisposables();
            // Detached first so the layout stops counting the row before its deferred destroy.
            view.gameObject.transform.SetParent(null);
            Destroy(view.gameObject);
        }

        public void OnBuyPlayerInvestmentButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            ViewManager.BuyPlayerInvestmentPanelView.Show();
            ViewManager.BuyPlayerInvestmentPanelView.Init();
            UserService.CheckFinishTutorial("BuyPlayerInvestmentButton");
            UserService.CheckStartTutorial("PlayerInvestmentDetail");
            TapjoyManager.TrackTutorialEventOnce("tutorial_step_045_tapbuytrade");
        }

        public void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            ViewManager.ToggleClose(this);
            ViewManager.MenuButtonView.ToggleHighlight(null);
        }

        /// <summary>
        /// Rows are kept but their subscriptions released, which is why Init resubscribes them.
        /// </summary>
        public override void Close(bool transition = true)
        {
            foreach (PlayerInvestmentElementView view in List)
            {
                view.ClearDisposables();
            }
            base.Close(transition);
        }

        public void OnForceTouchStarted(ForceTouchChartDisplayer sender)
        {
            _currentForceTouchTarget = sender;
        }

        public void OnForceTouchFinished(ForceTouchChartDisplayer sender)
        {
            _currentForceTouchTarget = null;
        }

        /// <summary>
        /// Only one preview at a time.
        /// </summary>
        public bool CanStartTorchTouch(ForceTouchChartDisplayer sender)
        {
            return _currentForceTouchTarget == null;
        }
    }
}
