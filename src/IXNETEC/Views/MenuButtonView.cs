/*
 * Drives the bottom menu bar: each button toggles its panel through ViewManager, moves the
 * tutorial chain forward and marks itself as the highlighted button. SubscribeTutorial keeps the
 * tutorial records in the public fields and watches their ActionType. Whenever a watched step
 * changes, UpdateTutorialBlock runs again and decides which blocker objects cover the buttons.
 * Init must run before the buttons are used, since UpdateTutorialBlock and the handlers read the
 * tutorial fields it fills. ToggleHighlight keeps the six highlights, the HUD buff text position
 * and the tap progress bar in step with each other.
 */
using Melsatra;
using DG.Tweening;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;
using Melsatra.AdsService;

namespace IXNETEC.Views
{
    public class MenuButtonView : BaseView
    {
        public UserTutorial PlayerSkillMenuButton;
        public UserTutorial TraderMenuButton;
        public UserTutorial PlayerInvestmentMenuButton;
        public UserTutorial FinishDialog;

        public GameObject Content;

        public GameObject PlayerButtonHighlight;
        public GameObject TraderButtonHighlight;
        public GameObject PlayerInvestmentButtonHighlight;

        public GameObject DecorationButtonHighlight;
        public GameObject StoreButtonHighlight;
        public GameObject EventStoreButtonHighlight;

        public GameObject BgOverlay;

        public GameObject PlayerBlock;
        public GameObject TraderBlock;
        public GameObject PlayerInvestmentBlock;
        public GameObject DecorationBlock;
        public GameObject StoreBlock;
        public GameObject EventStoreBlock;

        public PlayerTapProgressBar PlayerTapProgressBar;

        /// <summary>
        /// Guards the one-time PlayerTapProgressBar.Init; the rest of Init runs on every call.
        /// </summary>
        private bool _init;
        public void Init()
        {
            if (!_init)
            {
                PlayerTapProgressBar.Init();
                _init = true;
            }
            // Each Init starts with no button highlighted and the overlay hidden.
            ToggleHighlight(null);
            ToggleBgOverlay(false);
            SubscribeTutorial();
        }

        public void UpdateTapMessage()
        {
            PlayerTapProgressBar.UpdateTranslateFontSize();
        }

        public void SubscribeTutorial()
        {
            PlayerSkillMenuButton = UserService.GetUserTutorial("PlayerSkillMenuButton");
            // Only unfinished steps are watched. Each change to a watched ActionType runs
            // UpdateTutorialBlock again, and AddDisposable ties the subscription to this view's
            // disposables.
            if (PlayerSkillMenuButton.ActionType != "Finished")
            {
                AddDisposable(PropertyWeakSubscription.Subscribe(PlayerSkillMenuButton, () => PlayerSkillMenuButton.ActionType, UpdateTutorialBlock));
            }

            TraderMenuButton = UserService.GetUserTutorial("TraderMenuButton");
            if (TraderMenuButton.ActionType != "Finished")
            {
                AddDisposable(PropertyWeakSubscription.Subscribe(TraderMenuButton, () => TraderMenuButton.ActionType, UpdateTutorialBlock));
            }

            PlayerInvestmentMenuButton = UserService.GetUserTutorial("PlayerInvestmentMenuButton");
            if (PlayerInvestmentMenuButton.ActionType != "Finished")
            {
                AddDisposable(PropertyWeakSubscription.Subscribe(PlayerInvestmentMenuButton, () => PlayerInvestmentMenuButton.ActionType, UpdateTutorialBlock));
            }

            FinishDialog = UserService.GetUserTutorial("FinishDialog");
            if (FinishDialog.ActionType != "Finished")
            {
                AddDisposable(PropertyWeakSubscription.Subscribe(FinishDialog, () => FinishDialog.ActionType, UpdateTutorialBlock));
            }

            // Only the two Japan tutorials are null-checked; the four above are dereferenced
            // directly and must exist. These two are held in locals, and UpdateTutorialBlock reads
            // their state through UserService instead.
            var JapanTap = UserService.GetUserTutorial("JapanTapEvent");
            if (JapanTap != null && JapanTap.ActionType != "Finished")
            {
                AddDisposable(PropertyWeakSubscription.Subscribe(JapanTap, () => JapanTap.ActionType, UpdateTutorialBlock));
            }

            var JapanFinish = UserService.GetUserTutorial("JapanMargineTradeFinishDialog");
            if (JapanFinish != null && JapanFinish.ActionType != "Finished")
            {
                AddDisposable(PropertyWeakSubscription.Subscribe(JapanFinish, () => JapanFinish.ActionType, UpdateTutorialBlock));
            }

            // Applies the current state at once instead of waiting for a change.
            UpdateTutorialBlock();
        }

        public void UpdateTutorialBlock()
        {
            // Scaling Content to zero hides the menu while the first tutorial step is "None",
            // without deactivating it.
            Content.transform.localScale = PlayerSkillMenuButton.ActionType == "None" ? Vector3.zero : Vector3.one;

            // Each of the first three blockers is active only while its own step is still "None",
            // so they drop one by one as the tutorial reaches them. The other three stay active
            // until FinishDialog is "Finished".
            PlayerBlock.SetActive(PlayerSkillMenuButton.ActionType == "None");
            TraderBlock.SetActive(TraderMenuButton.ActionType == "None");
            PlayerInvestmentBlock.SetActive(PlayerInvestmentMenuButton.ActionType == "None");
            DecorationBlock.SetActive(FinishDialog.ActionType != "Finished");
            StoreBlock.SetActive(FinishDialog.ActionType != "Finished");
            EventStoreBlock.SetActive(FinishDialog.ActionType != "Finished");

            // Japanese special case - event needs to be shown
            if (UserService.IsTutorialStarted("JapanTapEvent") ||
                (UserService.IsTutorialFinished("JapanTapEvent") && !UserService.IsTutorialFinished("JapanMargineTradeFinishDialog"))
                )
            {
                // This override runs after the settings above, so during the Japan event all six
                // buttons are blocked whatever the other steps are.
                PlayerBlock.SetActive(true);
                TraderBlock.SetActive(true);
                PlayerInvestmentBlock.SetActive(true);
                DecorationBlock.SetActive(true);
                StoreBlock.SetActive(true);
                EventStoreBlock.SetActive(true);
            }
        }

        public void OnPlayerButtonClick()
        {
            // The panel is initialised and the tutorial moved on only when ToggleShow returns
            // true; the highlight is set either way.
            if (ViewManager.ToggleShow(ViewManager.PlayerSkillMenuPanelView))
            {
                SoundManager.PlayButtonGeneral();
                ViewManager.PlayerSkillMenuPanelView.Init();
                // The button's own step is finished before the next one, PlayerSkillUpgrade, is
                // started.
                UserService.CheckFinishTutorial("PlayerSkillMenuButton");
                UserService.CheckStartTutorial("PlayerSkillUpgrade");
                TapjoyManager.TrackTutorialEventOnce("tutorial_step_014_tapplayerskillpanel");
            }
            ToggleHighlight(PlayerButtonHighlight);
        }

        public void OnTraderButtonClick()
        {
            // Between CloseTraderCollectionPanel finishing and BuyRecommendButton finishing, taps
            // on this button are ignored entirely, with no sound or highlight.
            if (UserService.IsTutorialFinished("CloseTraderCollectionPanel") && !UserService.IsTutorialFinished("BuyRecommendButton"))
            {
                return;
            }
            if (ViewManager.ToggleShow(ViewManager.TraderMenuPanelView))
            {
                SoundManager.PlayButtonGeneral();
                ViewManager.TraderMenuPanelView.Init();
                UserService.CheckFinishTutorial("TraderMenuButton");
                UserService.CheckStartTutorial("HireTraderButton");
                TapjoyManager.TrackTutorialEventOnce("tutorial_step_023_taptraderpanel");
            }
            ToggleHighlight(TraderButtonHighlight);
        }

        public void OnPlayerInvestmentButtonClick()
        {
            BaseBottomPanelView panelView;
            string finishId;
            string startId;
            System.Action initFunc;

            // World map 3 opens the index chart panel, map 5 the loan panel, and any other map the
            // investment panel, each with its own tutorial pair. For example, on map 5 the tap
            // finishes EnglandMenuButton and starts EnglandLendButton.
            if (UserService.GetCurrentWorldMapId() == 3)
            {
                panelView = ViewManager.IndexChartMenuPanelView;
                finishId = "SpookyIndexMenuButton";
                startId = "SpookyIndexTradeButton";
                initFunc = ViewManager.IndexChartMenuPanelView.Init;
            }
            else if (UserService.GetCurrentWorldMapId() == 5)
            {
                panelView = ViewManager.LoanMenuPanelView;
                finishId = "EnglandMenuButton";
                startId = "EnglandLendButton";
                initFunc = ViewManager.LoanMenuPanelView.Init;
            }
            else
            {
                panelView = ViewManager.PlayerInvestmentMenuPanelView;
                finishId = "PlayerInvestmentMenuButton";
                startId = "BuyPlayerInvestmentButton";
                initFunc = ViewManager.PlayerInvestmentMenuPanelView.Init;
            }

            if (ViewManager.ToggleShow(panelView))
            {
                SoundManager.PlayButtonGeneral();
                if (initFunc != null) initFunc();
                if (!string.IsNullOrEmpty(finishId))
                    UserService.CheckFinishTutorial(finishId);
                if (!string.IsNullOrEmpty(startId))
                    UserService.CheckStartTutorial(startId);
                // The same tracking event is sent whichever of the three panels was opened.
                TapjoyManager.TrackTutorialEventOnce("tutorial_step_044_tapstockpanel");
                // Unlike the other buttons, this highlight is set only when ToggleShow returns
                // true.
                ToggleHighlight(PlayerInvestmentButtonHighlight);
            }
        }

        public void OnDecorationButtonClick()
        {
            if (ViewManager.ToggleShow(ViewManager.DecorationMenuPanelView))
            {
                SoundManager.PlayButtonGeneral();
                ViewManager.DecorationMenuPanelView.Init();
            }
            ToggleHighlight(DecorationButtonHighlight);
        }

        public void OnStoreButtonClick()
        {
            // The store does not toggle: ToggleClose(null) runs first, then the store panel is
            // shown before Init fills it.
            ViewManager.ToggleClose(null);
            SoundManager.PlayButtonGeneral();
            ViewManager.StorePanelView.Show();
            ViewManager.StorePanelView.Init();
            ToggleHighlight(StoreButtonHighlight);
        }

        public void OnEventStoreButtonClick()
        {
            if (ViewManager.ToggleShow(ViewManager.EventMenuPanelView))
            {
                SoundManager.PlayButtonGeneral();
                ViewManager.EventMenuPanelView.Init();
            }
            ToggleHighlight(EventStoreButtonHighlight);
        }

        /// <summary>
        /// Passing one of the six highlight objects turns on only that one, and null clears all of
        /// them. The buff text moves, and the tap progress bar hides, whenever any highlight is
        /// active.
        /// </summary>
        public void ToggleHighlight(GameObject highlight = null)
        {
            PlayerButtonHighlight.SetActive(highlight == PlayerButtonHighlight);
            TraderButtonHighlight.SetActive(highlight == TraderButtonHighlight);
            PlayerInvestmentButtonHighlight.SetActive(highlight == PlayerInvestmentButtonHighlight);
            DecorationButtonHighlight.SetActive(highlight == DecorationButtonHighlight);
            StoreButtonHighlight.SetActive(highlight == StoreButtonHighlight);
            EventStoreButtonHighlight.SetActive(highlight == EventStoreButtonHighlight);
            ViewManager.HUDView.UpdateBuffTextPosition(highlight != null);
            PlayerTapProgressBar.gameObject.SetActive(highlight == null);
        }

        public void ToggleBgOverlay(bool flag)
        {
            BgOverlay.SetActive(flag);
        }

    }
}
