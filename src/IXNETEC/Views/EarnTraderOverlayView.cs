/*
 * Plays the reveal of a newly hired trader, then hands off to the panel that describes the result.
 * Init shows the trader as a small dark silhouette, lowers the music and starts a knocking loop,
 * and a timer shows the door button later. Tapping the door sets _openDoor, which stops the
 * knocking and runs the enter animation. That animation reveals the trader and flashes white. It
 * then opens the collection panel if asked, plus one reward panel, restores the music and closes
 * this overlay.
 */
using System.Collections;
using DG.Tweening;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class EarnTraderOverlayView : BasePanelView
    {
        Trader _trader;

        public GameObject OverlayContainer;
        public Image Black;
        public GameObject Door1;
        public GameObject Door2;
        public GameObject Door3;
        public GameObject Bubble;
        public Image Glow;
        public Image White;
        public RawImage TraderSprite;

        int _duplicateLearning;
        int _duplicateToken;
        int _duplicateGem;
        bool _openDoor;
        float _originalMusicVolume;
        /// <summary>
        /// Set from Init's last argument and read once, at the end of the enter animation.
        /// </summary>
        bool _openTraderCollectionPanel;

        /// <summary>
        /// The duplicate amounts decide which reward panel follows; 0 for all three means a new
        /// trader, shown by EarnTraderPanelView.
        /// </summary>
        public void Init(Trader trader, int duplicateLearning = 0, int duplicateToken = 0, int duplicateGem = 0, bool openTraderCollectionPanel = true)
        {
            _trader = trader;
            _duplicateLearning = duplicateLearning;
            _duplicateToken = duplicateToken;
            _duplicateGem = duplicateGem;
            _openTraderCollectionPanel = openTraderCollectionPanel;

            ViewManager.CharacterListView.ShowRenderTrader(trader.TraderId, trader.Body, "StandStill", Vector3.zero);

            _openDoor = false;
            // Remembers the volume so it can be restored. A volume that is already 0 is left alone
            // rather than raised to 0.01.
            _originalMusicVolume = SoundManager.MusicVolume;
            if (SoundManager.MusicVolume > 0)
            {
                SoundManager.MusicVolume = 0.01f;
            }

            Black.gameObject.SetActive(true);

            OverlayContainer.SetActive(true);

            TraderSprite.color = Color.black;
            TraderSprite.canvasRenderer.SetAlpha(0.5f);
            TraderSprite.transform.localScale = Vector3.one * 0.4f;

            Bubble.SetActive(false);
            Door1.SetActive(true);
            Door2.SetActive(false);
            Door3.SetActive(false);

            Glow.gameObject.SetActive(false);
            White.gameObject.SetActive(false);

            // Stops a reveal still running from an earlier Init before starting a new knocking
            // loop.
            StopAllCoroutines();

            StartCoroutine(PlayKnockAnimation());
            UpdateTranslateText();
            m_DoorButton.SetActive(false);
            // The button is hidden until this timer fires. Until then, a tap can reach OnDoorTap
            // only through something other than m_DoorButton.
            doorTimer = TimerScheduler.AddTimer(3000, 0, DelayShowDoorButton);
        }

        [SerializeField]
        private GameObject m_DoorButton;
        private uint doorTimer;
        /// <summary>
        /// Removes its own timer, then shows the door button and calls the SDK's recruit-page ad
        /// hook.
        /// </summary>
        private void DelayShowDoorButton()
        {
            TimerScheduler.RemoveTimer(doorTimer);
            m_DoorButton.SetActive(true);
            UnityCallSDK.Instance.Ad_RecruitPage();
        }

        /// <summary>
        /// The trader walks up over 0.5 + 0.3 + 0.3 + 1 = 2.1 seconds, growing from 0.4 through 0.6
        /// and 0.8 to full scale. The view manager's graphic raycaster is turned on after the first
        /// half second.
        /// </summary>
        IEnumerator PlayKnockAnimation()
        {
            yield return new WaitForSeconds(0.5f);
            ViewManager.EnableGraphicRaycaster(true);
            SoundManager.Play("sfx_hire_trader_footsteps");
            TraderSprite.transform.localScale = Vector3.one * 0.6f;
            yield return new WaitForSeconds(0.3f);
            TraderSprite.transform.localScale = Vector3.one * 0.8f;
            yield return new WaitForSeconds(0.3f);
            TraderSprite.transform.localScale = Vector3.one;
            yield return new WaitForSeconds(1f);

            // Each knock cycle pulses the bubble for 1.3 seconds. The loop only ends when
            // OnDoorTap sets _openDoor, and OnDoorTap also stops this coroutine directly.
            while (!_openDoor)
            {
                SoundManager.Play("sfx_hire_trader_knocking");
                Bubble.SetActive(true);
                Bubble.transform.localScale = Vector3.one * 0.8f;
                yield return new WaitForSeconds(0.2f);
                Bubble.transform.localScale = Vector3.one;
                yield return new WaitForSeconds(0.2f);
                Bubble.transform.localScale = Vector3.one * 0.8f;
                yield return new WaitForSeconds(0.2f);
                Bubble.transform.localScale = Vector3.one;
                yield return new WaitForSeconds(0.2f);
                Bubble.transform.localScale = Vector3.one * 0.8f;
                yield return new WaitForSeconds(0.5f);
                Bubble.SetActive(false);

                // Skips the 3 second pause when the door was opened during the pulses.
                if (!_openDoor)
                {
                    yield return new WaitForSeconds(3.0f);
                }
            }
        }

        /// <summary>
        /// The steps wait 0.1 + 0.1 + 0.6 + 0.3 + 2 + 1.2 + 0.3 = 4.6 seconds in total. At the end
        /// the music volume comes back and the overlay closes.
        /// </summary>
        IEnumerator PlayEnterAnimation()
        {
            SoundManager.Play("sfx_acquire_new_trader");
            Bubble.SetActive(false);
            Door1.SetActive(false);
            Door2.SetActive(true);

            yield return new WaitForSeconds(0.1f);

            Door2.SetActive(false);
            Door3.SetActive(true);

            yield return new WaitForSeconds(0.1f);

            Door3.SetActive(false);
            Glow.gameObject.SetActive(true);
            Glow.canvasRenderer.SetAlpha(0.01f);
            Glow.CrossFadeAlpha(1, 1, true);
            Glow.transform.DOScale(Vector3.one * 1.8f, 1);

            yield return new WaitForSeconds(0.6f);

            TraderSprite.transform.localScale = Vector3.one * 1.3f;

            yield return new WaitForSeconds(0.3f);

            TraderSprite.CrossFadeAlpha(1, 1, true);
            TraderSprite.DOColor(Color.white, 1);

            yield return new WaitForSeconds(2f);

            White.color = Color.white;
            White.gameObject.SetActive(true);
            White.canvasRenderer.SetAlpha(0.01f);
            White.CrossFadeAlpha(1, 1, true);

            yield return new WaitForSeconds(1.2f);

            // The follow-up panels open while the white flash covers the screen. The overlay's own
            // content is then hidden and the flash fades out over them.
            if (_openTraderCollectionPanel)
            {
                ViewManager.TraderCollectionPanelView.Show();
                ViewManager.TraderCollectionPanelView.Init(_trader.TraderId);
            }

            // Only one reward panel opens, in the order Token, Learning, Gem. For example, 5
            // tokens and 10 books give only the token panel.
            if (_duplicateToken > 0)
            {
                ViewManager.EarnCurrencyPanelView.Show();
                ViewManager.EarnCurrencyPanelView.Init("Token", _duplicateToken, EarnType.DuplicatedTrader);
            }
            else if (_duplicateLearning > 0)
            {
                ViewManager.EarnCurrencyPanelView.Show();
                ViewManager.EarnCurrencyPanelView.Init("Learning", _duplicateLearning, EarnType.DuplicatedTrader);
            }
            else if (_duplicateGem > 0)
            {
                ViewManager.EarnCurrencyPanelView.Show();
                ViewManager.EarnCurrencyPanelView.Init("Gem", _duplicateGem, EarnType.DuplicatedTrader);
            }
            else
            {
                ViewManager.EarnTraderPanelView.Show();
                ViewManager.EarnTraderPanelView.Init(_trader);
            }

            Black.gameObject.SetActive(false);
            OverlayContainer.SetActive(false);
            White.DOColor(Color.black, 0.3f).SetEase(Ease.Linear);
            White.CrossFadeAlpha(0, 0.3f, true);

            yield return new WaitForSeconds(0.3f);

            SoundManager.MusicVolume = _originalMusicVolume;

            Close();
        }

        /// <summary>
        /// The glow spins only while its object is active, which is from the enter animation
        /// onward.
        /// </summary>
        public void Update()
        {
            if (Glow.gameObject.activeSelf)
            {
                Glow.transform.localEulerAngles = new Vector3(0, 0, Glow.transform.localEulerAngles.z - 1);
            }
        }

        /// <summary>
        /// The _openDoor guard makes repeated taps start the enter animation only once per Init.
        /// </summary>
        public void OnDoorTap()
        {
            if (!_openDoor)
            {
                _openDoor = true;
                m_DoorButton.SetActive(false);
                StopAllCoroutines();
                StartCoroutine(PlayEnterAnimation());
                TapjoyManager.TrackTutorialEventOnce("tutorial_step_026_tapopendoor");
            }
        }
    }
}
