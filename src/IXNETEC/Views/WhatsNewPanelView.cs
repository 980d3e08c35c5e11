/*
 * Panel listing What's New entries. Init writes the version title, sizes the log, initialises
 * every WhatsNewElementView under Grid and stores an optional close callback, which the close
 * button runs after closing the panel. The banner handlers play the button sound and open an
 * external link.
 */
using IXNETEC.Views;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class WhatsNewPanelView : BasePanelView
    {
        public LayoutElement LogElement;
        public Text LogTitleText;
        public Text LogText;
        public GameObject Grid;
        public GameObject FBElement;
        public Text GetFreeFBGemText;

        private System.Action _cb;

        public void Init(System.Action onCloseCallback = null)
        {
            LogTitleText.text = "Version " + IXNETECApplicationDetails.CurrentDetails.ApplicationVersion;
            // Log height follows the text's preferred height plus 33 of padding.
            LogElement.minHeight = LogText.preferredHeight + 33;

            // Subclasses such as WhatsNewEventElementView are found too, and the virtual Init runs
            // their override.
            var components = Grid.GetComponentsInChildren<WhatsNewElementView>();
            if (components != null)
            {
                foreach (var component in components)
                {
                    component.Init();
                }
            }

            UpdateFBInfo();
            UpdateTranslateText();
            // Stored after element setup; a later Init replaces the previous callback.
            _cb = onCloseCallback;
        }

        public void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
            // The overlay is refreshed after Close and before the callback, which may be null.
            ViewManager.UpdateBgOverlay();

            if (_cb != null)
            {
                _cb();
            }
        }

        public void OnFacebookButtonClick()
        {
        }

        private void UpdateFBInfo()
        {
            // [SPACE] tokens in the translation become plain spaces.
            GetFreeFBGemText.text = UserService.GetTranslatedNewMessage("UI_FB_GetFreeFBGemText").Replace("[SPACE]", " ");
        }

        public void OnEVLBannerClick()
        {
            SoundManager.PlayButtonGeneral();
            Application.OpenURL(AppsFlyerService.EVLTrackingLinkURL);
        }

        public void OnREDBannerClick()
        {
            SoundManager.PlayButtonGeneral();
            Application.OpenURL("http://m.onelink.me/87c42b57");
        }

        public void OnMTDBannerClick()
        {
            SoundManager.PlayButtonGeneral();
            Application.OpenURL("http://m.onelink.me/a004acb3");
        }
        public void OnMCGBannerClick() {
            SoundManager.PlayButtonGeneral();
            Application.OpenURL("https://go.onelink.me/fnD9/b9f0f70");
        }
        public void OnTMTBannerClick() {
            SoundManager.PlayButtonGeneral();
            Application.OpenURL("https://go.onelink.me/OSZo?pid=IXNETECXpromo");
        }
    }
}
