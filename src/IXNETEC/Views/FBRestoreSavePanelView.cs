/*
 * Asks the player to confirm restoring a save. Init shows the server save, or the current save for
 * a local choice. Each button closes the panel and reports yes or no through the stored callback,
 * at most once.
 */
using System;

namespace IXNETEC.Views
{
    public class FBRestoreSavePanelView : BasePanelView
    {
        public FBSaveElementView FBSaveElementView;
        private Services.FBSaveDataInfo _data;
        private bool _isServerSave;
        private Action<bool> _cb;

        public void Init(Services.FBSaveDataInfo data, bool isServerSave,Action<bool> cb)
        {
            _isServerSave = isServerSave;
            _data = data;
            _cb = cb;

            // Passing null makes the element show the current local save instead of the server
            // data.
            FBSaveElementView.Init(!_isServerSave ? null : _data, null);

            UpdateTranslateText();
        }

        public override void UpdateTranslateText()
        {
            FBSaveElementView.UpdateTranslateText();
            base.UpdateTranslateText();
        }

        public void OnBtnYesClick()
        {
            OnBtnClick(true);
        }

        public void OnBtnNoClick()
        {
            OnBtnClick(false);
        }

        public void OnBtnClick(bool yes)
        {
            SoundManager.PlayButtonGeneral();
            Close();
            if (_cb != null)
            {
                // The callback is cleared before it runs, so a second click cannot report twice.
                var cb = _cb;
                _cb = null;
                cb(yes);
            }
        }
    }
}
