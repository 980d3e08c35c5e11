using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    /// <summary>
    /// Bottom menu listing the trader spots of the current world map, one TraderElementView per spot,
    /// with the owned trader counts and the hire button showing three animated premium traders.
    /// </summary>
    public class TraderMenuPanelView : BaseBottomPanelView
    {
        public List<TraderElementView> List = new List<TraderElementView>();
        public LayoutGroup TraderElementGrid;
        public GameObject TraderElementPrefab;
        public Text NormalTraderCountText;
        public Text PremiumTraderCountText;
        public RectTransform TraderContainer1;
        public RectTransform TraderContainer2;
        public RectTransform TraderContainer3;
        public Image TraderHead1;
        public Image TraderHead2;
        public Image TraderHead3;
        public Image TraderBody1;
        public Image TraderBody2;
        public Image TraderBody3;

        /// <summary>
        /// The world map the rows were built for; 0 until the first Init.
        /// </summary>
        private int _worldMapId;

        /// <summary>
        /// Rows are built on the first open and again after the world map changed; other opens
        /// resubscribe the rows that Close released.
        /// </summary>
        public void Init()
        {
            if (_worldMapId != UserService.GetCurrentWorldMapId())
            {
                ClearElementViews();
                _worldMapId = UserService.GetCurrentWorldMapId();
                List = UserService.GetUserTraderSpotList(0).OrderBy(x => x.Spot).Select(x => CreateElementView(x)).ToList();
            }
            else
            {
                foreach (TraderElementView view in List)
                {
                    view.Resubscribe();
                }
            }

            UpdateTraderCount();
            AnimateTraderButton();

            var rect = TraderElementGrid.GetComponent<RectTransform>();
            // Each open starts at the top of the list.
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, 0);

            // Earnings and the upgrade buttons follow buffs and the coin balance, which raise no
            // change on the rows, so they are polled. Only one loop runs.
            StopAllCoroutines();
            StartCoroutine(UpdateInfo());

            UpdateTranslateText();
        }

        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();
            foreach (TraderElementView view in List)
            {
                view.UpdateTranslateText();
            }
        }

        /// <summary>
        /// Called wherever a trader was gained, so the counts show the new trader.
        /// </summary>
        public void UpdateTraderCount()
        {
            NormalTraderCountText.text = UserService.OwnedNormalTraderCount.ToString();
            PremiumTraderCountText.text = UserService.OwnedPremiumTraderCount.ToString();
        }

        /// <summary>
        /// Scrolls to the row of the spot the tutorial switches: the first spot, in spot order, whose
        /// trader can be dismissed, or else the first spot holding a trader.
        /// </summary>
        public void ScrollToSwitchTraderSpot()
        {
            TraderElementView target = List.FirstOrDefault(x => x.UserTrader != null && x.UserTrader.CanDismiss)
                ?? List.FirstOrDefault(x => x.UserTrader != null);
            if (target != null)
            {
                target.ScrollTo();
            }
        }

        IEnumerator UpdateInfo()
        {
            while (true)
            {
                foreach (TraderElementView view in List)
                {
                    view.UpdateTraderInfo();
                    view.UpdateButtonBackground();
                }
                yield return new WaitForSeconds(0.5f);
            }
        }

        /// <summary>
        /// The row is parented before its Init, because Init looks up the ScrollRect above it.
        /// </summary>
        public TraderElementView CreateElementView(UserTraderSpot userTraderSpot)
        {
            var go = Instantiate(TraderElementPrefab);
            go.transform.SetParent(TraderElementGrid.transform);
            go.transform.localScale = Vector3.one;
            var view = go.GetComponent<TraderElementView>();
            view.Init(userTraderSpot);
            return view;
        }

        private void ClearElementViews()
        {
            foreach (TraderElementView view in List)
            {
                view.ClearDisposables();
                // Detached first so the layout stops counting the row before its deferred destroy.
                view.gameObject.transform.SetParent(null);
                Destroy(view.gameObject);
            }
            List.Clear();
        }

        /// <summary>
        /// Portraits slide up 50 units back into place: the middle one first, the side ones 0.1 and
        /// 0.2 seconds later, each also coming in 6 units from the side.
        /// </summary>
        private void AnimateTraderButton()
        {
            Trader trader1, trader2, trader3;
            UserService.GetTraderForTraderMenuButton(out trader1, out trader2, out trader3);
            AssignTraderSprite(trader1, TraderHead1, TraderBody1);
            AssignTraderSprite(trader2, TraderHead2, TraderBody2);
            AssignTraderSprite(trader3, TraderHead3, TraderBody3);
            TraderContainer2.anchoredPosition = new Vector2(TraderContainer2.anchoredPosition.x, TraderContainer2.anchoredPosition.y - 50f);
            TraderContainer2.DOAnchorPos(new Vector2(TraderContainer2.anchoredPosition.x, TraderContainer2.anchoredPosition.y + 50f), 0.2f);
            TraderContainer1.anchoredPosition = new Vector2(TraderContainer1.anchoredPosition.x + 6f, TraderContainer1.anchoredPosition.y - 50f);
            TraderContainer1.DOAnchorPos(new Vector2(TraderContainer1.anchoredPosition.x - 6f, TraderContainer1.anchoredPosition.y + 50f), 0.2f).SetDelay(0.1f);
            TraderContainer3.anchoredPosition = new Vector2(TraderContainer3.anchoredPosition.x - 6f, TraderContainer3.anchoredPosition.y - 50f);
            TraderContainer3.DOAnchorPos(new Vector2(TraderContainer3.anchoredPosition.x + 6f, TraderContainer3.anchoredPosition.y + 50f), 0.2f).SetDelay(0.2f);
        }

        private void AssignTraderSprite(Trader trader, Image head, Image body)
        {
            head.sprite = ViewManager.GetHeadSprite(trader);
            body.sprite = ViewManager.GetBodySprite(trader);
            CommonUIFunction.AdjustTraderHeadImage(head, 2f);
            CommonUIFunction.AdjustTraderBodyImage(body, 2f);
        }

        public void OnHireTraderButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            ViewManager.TraderCollectionPanelView.Show();
            ViewManager.TraderCollectionPanelView.Init();
            UserService.CheckFinishTutorial("HireTraderButton");
            UserService.CheckStartTutorial("GetchaCoinButton");
            TapjoyManager.TrackTutorialEventOnce("tutorial_step_024_tapgettraders");
        }

        public void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            ViewManager.ToggleClose(this);
            ViewManager.MenuButtonView.ToggleHighlight(null);
        }

        /// <summary>
        /// Row subscriptions are released while closed; Init resubscribes them.
        /// </summary>
        public override void Close(bool transition = true)
        {
            foreach (TraderElementView view in List)
            {
                view.ClearDisposables();
            }
            base.Close(transition);
        }
    }
}
