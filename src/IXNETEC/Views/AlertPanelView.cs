/*
 * A modal message panel with a confirm button. The optional callback runs after the panel closes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Melsatra;
using IXNETEC.Models;
using IXNETEC.Services;
using IXNETEC.Business;
using IXNETEC.Views;

namespace IXNETEC.Views
{
    public class AlertPanelView : BasePanelView
    {
        public Text AlertText;
        private Action _cb;

        public void Init(string alertText, Action cb = null)
        {
            AlertText.text = alertText;
            UpdateTranslateText();
            _cb = cb;
        }

        public void OnConfirmButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();

            if (_cb != null)
            {
                // The field is cleared before the callback is invoked, so a repeated click or a
                // reentrant Close cannot run it twice.
                var cb = _cb;
                _cb = null;
                cb();
            }
        }
    }

}
