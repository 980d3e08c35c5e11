/*
 * Drives one tutorial dialog step. Init records the step name, shows a character render chosen by
 * the name's prefix, types out the translated dialog with a DOTween text tween, and fills the
 * static translated labels. The Continue handler is gated by a flag that stays false while the
 * text tween runs. Once allowed, it marks the step finished, sends an analytics event for known
 * step names and, for one step, opens the index chart panel. The skip handler works only when
 * cheats are enabled; it marks most tutorials finished, reinitialises the game and destroys this
 * view.
 */
using DG.Tweening;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class TutorialView : BaseView
    {
        [TextArea(3, 10)]
        public string DialogMessage;
        public Text DialogText;
        public Button SkipTutorialButton;
        public TranslateTextObject[] TranslateTextList;

        /// <summary>
        /// Step name given to Init; Continue uses it both to finish the step and to pick the
        /// analytics event.
        /// </summary>
        private string _tutorialName;
        private string _dialog = string.Empty;
        /// <summary>
        /// Starts true so Continue works when no DialogText is wired and no tween runs;
        /// AnimateDialog clears it until the tween completes.
        /// </summary>
        private bool _enableContinue = true;

        public void Init(string tutorialName)
        {
            _tutorialName = tutorialName;

            if (DialogText != null)
            {
                // Prefix checks run in order, so a name starting with none of the listed prefixes
                // falls through to the last branch's value of 1.
                if (_tutorialName.StartsWith("England"))
                {
                    ViewManager.CharacterListView.ShowRenderInvestor("StandIdle", new Vector3(0f, 180f, 0f), 5);
                }
                else if (_tutorialName.StartsWith("Spooky"))
                {
                    ViewManager.CharacterListView.ShowRenderInvestor("StandIdle", new Vector3(0f, 180f, 0f), 4);
                }
                else if (_tutorialName.StartsWith("Japan"))
                {
                    ViewManager.CharacterListView.ShowRenderInvestor("StandIdle", new Vector3(0f, 180f, 0f), 2);
                }
                else
                {
                    ViewManager.CharacterListView.ShowRenderInvestor("StandIdle", new Vector3(0f, 180f, 0f), 1);
                }
                
                AnimateDialog();
            }

            if (SkipTutorialButton != null)
            {
                // The skip button is visible only when cheats are enabled;
                // OnSkipTutorialButtonClick checks the same flag again before acting.
                SkipTutorialButton.gameObject.SetActive(IXNETECApplicationDetails.CurrentDetails.EnableCheat);
            }

            UpdateTranslateFontSize();

            foreach (var translateTextList in TranslateTextList)
            {
                if(translateTextList.TranslateText != null)
                {
                    // [NEW_LINE] tokens in translations become real line breaks.
                    translateTextList.TranslateText.text = UserService.GetTranslatedNewMessage(translateTextList.TextValue).Replace("[NEW_LINE]","\n");
                }
                
            }
        }

        private void AnimateDialog()
        {
            var dialogTranslated = DialogMessage;
            // Placeholders are substituted after translation, so translated text must keep the
            // bracketed tokens intact.
            _dialog = UserService.GetTranslatedNewMessage(dialogTranslated).Replace("[NEW_LINE]", "\n");
            _dialog = _dialog.Replace("[PLAYER_NAME]", UserService.UserData.PlayerName);
            // Trader 101's BaseAccuracy is a fraction shown as a percentage, so 0.75 becomes 75
            // before formatting.
            _dialog = _dialog.Replace("[PERCENTAGE]", Converters.FloatText(UserService.GetTrader(101).BaseAccuracy * 100));
            
            // Typing speed is fixed at 40 characters per second: a 120-character dialog takes 3
            // seconds, and an empty one finishes at once.
            float time = _dialog.Length / 40f;
            _enableContinue = false;
            // Cleared first so DOText types from an empty label rather than from the previous
            // text.
            DialogText.text = string.Empty;
            DialogText
                .DOText(
                    _dialog,
                    time
                )
                .SetEase(Ease.Linear)
                .OnComplete(
                    () =>
                    {
                        _enableContinue = true;
                    }
                );
        }

        public void OnContinueButtonClick()
        {
            // Taps during the typing animation are ignored and are not replayed afterwards.
            if (_enableContinue)
            {
                SoundManager.PlayButtonGeneral();
                // The step is finished before analytics and navigation, for every step name,
                // including names with no matching case below.
                UserService.CheckFinishTutorial(_tutorialName);

                switch (_tutorialName)
                {
                    case "AskForNameDialog":
                        TapjoyManager.TrackTutorialEventOnce("tutorial_step_002_tapnext");
                        break;
                    case "IntroDialog":
                        TapjoyManager.TrackTutorialEventOnce("tutorial_step_007_tapnext");
                        break;
                    case "CoinTapDialog":
                        TapjoyManager.TrackTutorialEventOnce("tutorial_step_009_tapokay");
                        break;

                    case "PlayerSkillMenuDialog":
                        TapjoyManager.TrackTutorialEventOnce("tutorial_step_012_tapokay");
                        break;
                    case "TapEventDialog":
                        TapjoyManager.TrackTutorialEventOnce("tutorial_step_018_tapokay");
                        break;

                    case "TraderMenuDialog":
                        TapjoyManager.TrackTutorialEventOnce("tutorial_step_021_tapokay");
                        break;
                    case "TraderInvestmentDialog":
                        TapjoyManager.TrackTutorialEventOnce("tutorial_step_034_tapokay");
                        break;
                    case "PlayerInvestmentMenuDialog":
                        TapjoyManager.TrackTutorialEventOnce("tutorial_step_042_tapokay");
                        break;

                    // Each named step maps to one fixed event id; FinishDialog uses TrackEvent
                    // with a count of 1 instead of the once-only call.
                    case "FinishDialog":
                        TapjoyManager.TrackEvent("tutorial_step_049_tapokay", 1);
                        break;
                    
                    default:

                        break;
                }

                // Checked after the switch because this step has no analytics case; it closes
                // every panel before showing and initialising the index chart.
                if (_tutorialName == "SpookyIndexResultReadyDialog")
                {
                    ViewManager.CloseAllPanel();
                    ViewManager.IndexChartPanelView.Show(true);
                    ViewManager.IndexChartPanelView.Init();
                }
            }
        }

        public void OnRestoreFBClick()
        {
            SoundManager.PlayButtonGeneral();
            ViewManager.ShowFBLogin(false);
        }

        public void OnSkipTutorialButtonClick()
        {
            if (IXNETECApplicationDetails.CurrentDetails.EnableCheat)
            {
                // The tutorial list's subscriptions are cleared before the records are rewritten
                // and restored by Subscribe afterwards.
                ViewManager.TutorialListView.ClearDisposables();

                foreach (var ut in UserService.UserTutorialDictionary)
                {
                    var userTutorial = ut.Value;

                    // World map tutorials and those whose key starts with Spooky or Japan are left
                    // untouched; every other entry is set to Finished and saved.
                    if (ut.Key != "WorldMapDialog"
                        && ut.Key != "WorldMapButton"
                        && !ut.Key.StartsWith("Spooky")
                        && !ut.Key.StartsWith("Japan"))
                    {
                        userTutorial.ActionType = "Finished";
                        IXNETEC.Models.UserTutorialDao.Save(userTutorial);
                    }
                }

                ViewManager.TutorialListView.Subscribe();
                UserService.SkipTutorialInvestorRemainTimeReset();

                // The game is reinitialised with a fixed player name and trader id 101, the same
                // trader AnimateDialog reads accuracy from.
                UserService.InitGame("Tester", 101);
                UserService.UpdateEnableFlags();

                ViewManager.HUDView.Init();
                // The HUD is initialised before this tutorial view removes its own GameObject.
                GameObject.Destroy(gameObject);
            }
        }
    }
}
