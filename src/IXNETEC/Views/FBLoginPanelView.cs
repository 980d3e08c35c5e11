/*
 * Asks the player to connect Facebook and reports the outcome through the callback given to Init.
 * Closing reports false with no data. Connecting hides the panel behind a loading screen and logs
 * in; on success it fetches the server save, then closes and passes both results on.
 */
using System;
using Melsatra;

namespace IXNETEC.Views
{
    public class FBLoginPanelView : BasePanelView
    {
        private Action<bool, Services.FBSaveDataInfo> _cb;

        public void Init(Action<bool, Services.FBSaveDataInfo> cb = null)
        {
            _cb = cb;

            UpdateTranslateText();
        }

        public void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();

            if (_cb != null)
            {
                // Closing without connecting still calls back, so the caller is not left waiting.
                _cb(false, null);
            }
        }

        public void OnBtnConnectNowClick()
        {
            // The panel is hidden, not closed, so that OnConnectDone can close it after the
            // asynchronous login.
            gameObject.SetActive(false);
            ViewManager.AnimatedLoadingScreen.Show();

            // Login, then the save found on the server; both go to the callback once the panel closes.
            var facebookService = SC.Resolve<Services.IXNETECFacebookService>();
            facebookService.Login(logined =>
            {
                // GetData's success flag is dropped: the callback gets true for the login together
                // with whatever data came back.
                if (logined)
                    facebookService.GetData((success, data) => OnConnectDone(true, data));
                else
                    OnConnectDone(false, null);
            });
        }

        private void OnConnectDone(bool logined, Services.FBSaveDataInfo data)
        {
            ViewManager.AnimatedLoadingScreen.Show(false);
            Close();

            if (_cb != null)
            {
                _cb(logined, data);
            }
        }
    }
}
