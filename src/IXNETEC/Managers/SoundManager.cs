/*
 * This class is a thin layer over AudioController. It gets and sets volume for the "Sound" and
 * "Music" categories, plays and stops clips by audio ID, and plays fixed interface sounds. Init
 * loads the saved volumes from PlayerPrefs and starts the main music. Pause nearly mutes both
 * categories and keeps their previous levels in fields, which Resume then restores.
 */
using System;
using UnityEngine;
using Melsatra;


namespace IXNETEC.Managers
{
    public class SoundManager : MonoBehaviour, IDisposable
    {
        float _orgMusicVolume;
        float _orgSFXVolume;
        public float SoundVolume
        {
            get { return AudioController.GetCategoryVolume("Sound"); }
            set { AudioController.SetCategoryVolume("Sound", value); }
        }

        public float MusicVolume
        {
            get { return AudioController.GetCategoryVolume("Music"); }
            set { AudioController.SetCategoryVolume("Music", value); }
        }

        public void Init()
        {
            // A missing key gives full volume, 1.
            var musicVolume = PlayerPrefs.GetFloat("music_volume", 1f);
            var soundVolume = PlayerPrefs.GetFloat("sound_volume", 1f);

            // The music starts first, and the saved volumes are applied right after.
            PlayMusic(MusicId.MainBg);
            MusicVolume = musicVolume;
            SoundVolume = soundVolume;
        }

        public void PlayMusicPlaylist()
        {
            AudioController.PlayMusicPlaylist(null);
        }

        public void PlayMusic(string audioID)
        {
            AudioController.PlayMusic(audioID, 1.0f, 0.0f, 0.0f);
        }

        public void StopMusic()
        {
            AudioController.StopMusic();
        }

        public void Play(string audioID)
        {
            AudioController.Play(audioID);
        }

        public void Stop(string audioID)
        {
            AudioController.Stop(audioID);
        }

        public bool IsPlaying(string audioID)
        {
            return AudioController.IsPlaying(audioID);
        }

        public void Pause()
        {
            // Pause and Resume are meant to alternate. A second Pause before Resume saves 0.01 as
            // the level to restore. A Resume with no earlier Pause sets both volumes to 0.
            _orgMusicVolume = MusicVolume;
            _orgSFXVolume = SoundVolume;
            // The levels are cut to 0.01 rather than 0.
            MusicVolume = 0.01f;
            SoundVolume = 0.01f;
        }

        public void Resume()
        {
            MusicVolume = _orgMusicVolume;
            SoundVolume = _orgSFXVolume;
        }

        // Shortcut methods

        public void PlayButtonGeneral()
        {
            Play("sfx_ui_button_press_general");
        }

        public void PlayButtonNegative()
        {
            Play("sfx_ui_button_press_negative");
        }

        public void PlayButtonBuy()
        {
            Play("sfx_ui_button_press_buy");
        }

        public void PlayButtonSell()
        {
            Play("sfx_ui_button_press_sell");
        }

        public void PlayButtonGem()
        {
            Play("sfx_ui_button_press_gem");
        }

        public void PlayTapCoin()
        {
            // Random.Range with integers excludes the upper bound, so this picks 1 to 9, formatted
            // as "01" to "09".
            Play("sfx_player_tap_earn_coin_" + UnityEngine.Random.Range(1, 10).ToString("00"));
        }

        #region IDisposable implementation
        public void Dispose()
        {
            // Finalization is suppressed, and the disposing overload does no work.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool isDisposing)
        {
        }
        #endregion
    }
}
