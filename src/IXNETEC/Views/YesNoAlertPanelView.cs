/*
 * A yes/no dialog: Init sets the three texts and stores one callback. Either button plays a sound,
 * closes the panel and calls the callback with true for yes or false for no.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class YesNoAlertPanelView : BasePanelView
    {
        public Text AlertText;
        public Text YesText;
        public Text NoText;

        private Action<bool> _cb;
        
        public void Init(string alertText, string yesText, string noText, Action<bool> cb)
        {
            AlertText.text = alertText;
            YesText.text = yesText;
            NoText.text = noText;
            _cb = cb;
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
            Close(true);
            if (_cb != null)
            {
                // The field is cleared before the call, so the callback fires at most once per
                // Init and can call Init again without losing the new callback.
                var t = _cb;
                _cb = null;
                t.Invoke(yes);
            }
        }
    }
}
