/*
 * Plays a police dialog overlay. Init shows one random screen from ScreenList, lowers the music
 * and picks the background from policeId. It then starts AnimateDialog, which types the intro and
 * then the result text, restores the music volume and closes the panel.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using IXNETEC.Managers;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class PoliceOverlayView : BasePanelView
    {
        public string NpcText { get; set; }

        public List<GameObject> ScreenList;

        public Text IntroText;
        public Text ResultText;

        public Image Background;

        private float _originalMusicVolume;

        public void Init(string npcText, int policeId)
        {
            NpcText = npcText;

            IntroText.text = string.Empty;
            ResultText.text = string.Empty;

            // Sorting by Random.value picks one screen at random; First throws if ScreenList is
            // empty. Screens are matched by name, so any screen sharing the chosen name is also
            // shown.
            var selectedScreen = ScreenList.OrderBy(x => Random.value).First();
            foreach (var screen in ScreenList)
            {
                screen.SetActive(screen.name == selectedScreen.name);
            }

            // The volume is saved before it is lowered, and only a nonzero volume is lowered.
            // AnimateDialog restores the saved value.
            _originalMusicVolume = SoundManager.MusicVolume;
            if (SoundManager.MusicVolume > 0)
            {
                SoundManager.MusicVolume = 0.01f;
            }

            // The id follows a fixed "0"; for example, 3 gives police_bg_03.
            var policeBg = $"police_bg_0{policeId}";
            Background.sprite = ViewManager.OverlayAtlas.GetSprite(policeBg);

            UpdateTranslateText();

            // Stops a dialog started by an earlier Init before starting the new one.
            StopAllCoroutines();
            StartCoroutine(AnimateDialog());
        }

        /// <summary>
        /// NpcText needs a [BREAK] marker, because dialog[1] throws without one. Typing speed is 40
        /// characters per second, so 80 characters take 2 s.
        /// </summary>
        private IEnumerator AnimateDialog()
        {
            string[] lineBreak = new[] { "[BREAK]" };

            var msg = NpcText;
            var dialog = msg.Replace("[NEW_LINE]", "\n").Split(lineBreak, System.StringSplitOptions.None);
            var duration1 = dialog[0].Length / 40.0f;
            var duration2 = dialog[1].Length / 40.0f;

            yield return new WaitForSeconds(0.5f);

            IntroText.DOText(dialog[0], duration1, true).SetEase(Ease.Linear);

            yield return new WaitForSeconds(duration1 + 2.0f);

            // Places the result text directly below the intro by the intro's rendered height.
            ResultText.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -IntroText.preferredHeight);

            ResultText.DOText(dialog[1], duration2, true).SetEase(Ease.Linear);

            yield return new WaitForSeconds(duration2 + 3.0f);

            SoundManager.MusicVolume = _originalMusicVolume;
            Close(true);
        }
    }
}
