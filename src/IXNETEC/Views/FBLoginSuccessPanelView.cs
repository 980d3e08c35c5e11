/*
 * Confirms a successful Facebook login. When OK is pressed it closes and then runs the callback
 * stored by Init, if there is one.
 */
using System;

namespace IXNETEC.Views
{
    public class FBLoginSuccessPanelView : BasePanelView
    {
        private Action _cb;

        public void Init(Action cb)
        {
            _cb = cb;

            UpdateTranslateText();
        }

        public void OnBtnOKClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();

            if (_cb != null)
            {
                _cb();
            }
        }
    }
}
