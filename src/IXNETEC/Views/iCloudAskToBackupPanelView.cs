/*
 * Asks the player a yes/no question and passes the answer to a callback stored by Init; each
 * button plays the general sound, reports false or true, then closes the panel.
 */
using System;
using DG.Tweening;
using IXNETEC.Business;
using static IXNETEC.Business.Translation;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class iCloudAskToBackupPanelView : BasePanelView
    {
        private Action<bool> _panelCB;
        public void Init(Action<bool> cb)
        {
            _panelCB = cb;
            UpdateTranslateText();
        }

        public void OnBtnNoClick()
        {
            SoundManager.PlayButtonGeneral();
            // A null callback is skipped, so the panel still closes.
            if (_panelCB != null)
            {
                _panelCB(false);
            }
            Close();
            
        }

        public void OnBtnYesClick()
        {   
            SoundManager.PlayButtonGeneral();
            if (_panelCB != null)
            {
                _panelCB(true);
            }
            Close();
        }
    }
}
