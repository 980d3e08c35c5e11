/*
 * One region card on the world map. Init chooses which parts to show from the UserWorldMap's
 * ownership, key and unlock state: the travel, unlock or locked button, the progress bar, the
 * clear badge and the difficulty icons. Each button handler plays the click sound and reports
 * itself to the callback given to Init, together with one of the button index constants, so the
 * owner decides what the click does. The info button opens the world info panel for the stored
 * map.
 */
using System;
using IXNETEC.Business;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class WorldMapElementView : BaseElementView
    {
        public Text TextRegion;
        public Image ImageRegion;

        public Image ImageTotalCurrency;
        public Text TextTotalCurrency;

        public Button BtnTravel;
        public Button BtnUnlock;
        public Text TextUnlockCurrency;
        public Button BtnLocked;
        public Text TextLockedCurrency;

        public Image ImageAssetsBg;
        public Text TextTotalAsset;

        public GameObject DifficultyContainer;
        public GameObject ImageDifficultyEasy;
        public GameObject ImageDifficultyMedium;
        public GameObject ImageDifficultyHard;

        public Image ImageClearBarBg;
        public Image ImageClearBar;
        public Image ImageClear;

        /// <summary>
        /// Receives this element and BtnUnlockIndex, BtnTravelIndex or BtnLockedIndex; when null,
        /// clicks only play the sound.
        /// </summary>
        private System.Action<WorldMapElementView, int> _cb;
        private UserWorldMap _userWorldMap;

        public const int BtnUnlockIndex = 0;
        
        public const int BtnTravelIndex = 1;
        
        public const int BtnLockedIndex = 2;

        public void Init(UserWorldMap uwm, System.Action<WorldMapElementView, int> cb)
        {
            // Hidden maps return before storing the map or the callback.
            if (uwm.WorldMap.IsHidden)
            {
                gameObject.SetActive(false);
                return;
            }

            _userWorldMap = uwm;

            ImageRegion.sprite = ViewManager.UIAtlas.GetSprite(_userWorldMap.WorldMap.IconName);
            TextRegion.text = UserService.GetTranslatedNewMessage(_userWorldMap.WorldMap.LocationName);
            TextTotalCurrency.text = Converters.ShortenNumberText(_userWorldMap.UserCoin);
            _cb = cb;

            // All three buttons are reset to hidden so that the branches below turn at most one
            // back on, even when Init runs again on the same element.
            BtnTravel.gameObject.SetActive(false);
            BtnUnlock.gameObject.SetActive(false);
            BtnLocked.gameObject.SetActive(false);

            var sprite = ViewManager.UIAtlas.GetSprite(_userWorldMap.WorldMap.CoinIconSpriteName);
            if (sprite != null)
            {
                ImageTotalCurrency.sprite = sprite;
                ImageTotalCurrency.gameObject.SetActive(true);
            }
            else
            {
                ImageTotalCurrency.gameObject.SetActive(false);
            }

            // Parts shown only for owned or only for unowned maps are hidden first, then shown by
            // the matching branch.
            ImageAssetsBg.gameObject.SetActive(false);
            TextTotalAsset.gameObject.SetActive(false);

            DifficultyContainer.gameObject.SetActive(false);
            ImageClearBarBg.gameObject.SetActive(false);

            if (_userWorldMap.IsOwned)
            {
                ImageAssetsBg.gameObject.SetActive(true);
                TextTotalAsset.gameObject.SetActive(true);
                ImageClearBarBg.gameObject.SetActive(true);

                // Once the key is earned, the clear badge replaces the progress bar.
                if (_userWorldMap.IsKeyEarned)
                {
                    ImageClear.gameObject.SetActive(true);
                    ImageClearBar.gameObject.SetActive(false);
                }
                else
                {
                    ImageClear.gameObject.SetActive(false);
                    ImageClearBar.gameObject.SetActive(true);

                    // Coins at or above the key target fill the bar to the background width.
                    if (_userWorldMap.UserCoin >= _userWorldMap.WorldMap.GainKeyTarget)
                    {
                        ImageClearBar.GetComponent<RectTransform>()
                            .SetWidth(
                                ImageClearBarBg.GetComponent<RectTransform>().GetWidth()
                            );
                    }
                    else
                    {
                        // Width scales with coin progress: a 200-wide background with 30 of 120
                        // coins gives 50.
                        var clearBarWidth = ImageClearBarBg.GetComponent<RectTransform>().GetWidth()
                                    * _userWorldMap.UserCoin
                                    / _userWorldMap.WorldMap.GainKeyTarget;

                        // Clamps the width so the bar never exceeds its background.
                        if (clearBarWidth > ImageClearBarBg.GetComponent<RectTransform>().GetWidth())
                        {
                            clearBarWidth = ImageClearBarBg.GetComponent<RectTransform>().GetWidth();
                        }

                        ImageClearBar.GetComponent<RectTransform>()
                            .SetWidth(
                                clearBarWidth
                            );
                    }
                }

                // Travel is offered only for owned maps other than the current one; the current
                // map shows no button.
                if (_userWorldMap.WorldMapId != UserService.GetCurrentWorldMapId())
                {
                    BtnTravel.gameObject.SetActive(true);
                }
            }
            else
            {
                // A requirement of Locked always shows the locked button, whatever keys the player
                // holds.
                if (_userWorldMap.WorldMap.UnlockRequirement == "Locked")
                {
                    BtnLocked.gameObject.SetActive(true);
                    TextLockedCurrency.text = Converters.ShortenNumberText(1);
                }
                else
                {
                    // Otherwise the unlock button appears only if one key can be spent, and the
                    // locked button appears if not; both cost labels show 1.
                    if (UserService.CanSpendKey(1))
                    {
                        BtnUnlock.gameObject.SetActive(true);
                    }
                    else
                    {
                        BtnLocked.gameObject.SetActive(true);
                    }

                    TextLockedCurrency.text = Converters.ShortenNumberText(1);
                    TextUnlockCurrency.text = Converters.ShortenNumberText(1);
                }

                // Difficulty icons appear only for maps not yet owned, and each flag is set on its
                // own.
                DifficultyContainer.gameObject.SetActive(true);

                ImageDifficultyEasy.gameObject.SetActive(_userWorldMap.WorldMap.IsEasy());
                ImageDifficultyMedium.gameObject.SetActive(_userWorldMap.WorldMap.IsMedium());
                ImageDifficultyHard.gameObject.SetActive(_userWorldMap.WorldMap.IsHard());
            }

            UpdateTranslateText();
        }

        public UserWorldMap GetUserWorldMap()
        {
            return _userWorldMap;
        }

        public void BtnUnlockClick()
        {
            SoundManager.PlayButtonGeneral();
            // The match uses the translated location name, so these progress events fire only when
            // the translation equals one of the three literals.
            var locationName = UserService.GetTranslatedNewMessage(_userWorldMap.WorldMap.LocationName);
            switch (locationName) {
            case "樱花之国":
                // A PlayerPrefs int keyed by the translated name records the first unlock click.
                // The Number event is therefore sent once per name on this device, while the Times
                // event is sent on every click.
                if (PlayerPrefs.GetInt(locationName) == 0) {
                    PlayerPrefs.SetInt(locationName, 1);
                    UnityCallSDK.U3dCallSDKGameProgress("Game_UnLockYHCityNumber");
                }
                UnityCallSDK.U3dCallSDKGameProgress("Game_UnLockYHCityTimes");
                break;
            case "咒怨城市":
                if (PlayerPrefs.GetInt(locationName) == 0) {
                    PlayerPrefs.SetInt(locationName, 1);
                    UnityCallSDK.U3dCallSDKGameProgress("Game_UnLockZYCityNumber");
                }
                UnityCallSDK.U3dCallSDKGameProgress("Game_UnLockZYCityTimes");
                break;
            case "绅士国":
                if (PlayerPrefs.GetInt(locationName) == 0) {
                    PlayerPrefs.SetInt(locationName, 1);
                    UnityCallSDK.U3dCallSDKGameProgress("Game_UnLockUKCityNumber");
                }
                UnityCallSDK.U3dCallSDKGameProgress("Game_UnLockUKCityTimes");
                break;
            }
            if (_cb != null)
            {
                _cb(this, BtnUnlockIndex);
            }
        }

        public void BtnTravelClick()
        {
            SoundManager.PlayButtonGeneral();

            if (_cb != null)
            {
                _cb(this, BtnTravelIndex);
            }
        }

        public void BtnLockedClick()
        {
            SoundManager.PlayButtonGeneral();

            if (_cb != null)
            {
                _cb(this, BtnLockedIndex);
            }
        }

        public void BtnInfoClick()
        {
            // Shown before Init passes in the map; no click sound is played here.
            ViewManager.WorldInfoPanelView.Show();
            ViewManager.WorldInfoPanelView.Init(_userWorldMap);
        }
    }
}
