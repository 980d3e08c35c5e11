/*
 * Shows a save summary of coins, gems, owned trader count and save time. The values come from a
 * server save, or from the current local user data when Init gets null. A click reports through
 * the callback whether this element shows the server save.
 */
using System;
using System.Linq;
using IXNETEC.Business;
using IXNETEC.Services;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class FBSaveElementView : BaseElementView
    {
        public Text SaveTimeText;
        public Text CoinsText;
        public Text GemsText;
        public Text TraderCountText;

        private Action<bool> _cb;
        private long _coins;
        private long _gems;
        private long _traderCount;
        private long _serverUpdatedTime;
        private bool _isServerSave;

        public void Init(FBSaveDataInfo data, Action<bool> cb)
        {
            _cb = cb;
            if (data == null)
            {
                // For the local summary, coins come from world 1 only, and only traders marked
                // IsOwned are counted.
                _coins = UserService.GetUserCoinByWorldId(1);
                _gems = UserService.UserData.UserGem;
                _traderCount = UserService.UserTraderDictionary.Values.Where(x => x.IsOwned).Count();
                // A zero time marks the local save, and UpdateTranslateText then shows the
                // current-save label instead of a date.
                _serverUpdatedTime = 0;
                _isServerSave = false;
            }
            else
            {
                _coins = data.Coins;
                _gems = data.Gems;
                _traderCount = data.OwnedTrader;
                _serverUpdatedTime = data.LastServerUpdatedTime;
                _isServerSave = true;
            }


            UpdateTranslateText();
        }

        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();
            
            CoinsText.text = string.Format("{0}: {1}", UserService.GetTranslatedNewMessage("UI_Common_Coin"), _coins);
            GemsText.text = string.Format("{0}: {1}", UserService.GetTranslatedNewMessage("UI_Common_Gem"), _gems);
            TraderCountText.text = string.Format("{0}: {1}", UserService.GetTranslatedNewMessage("UI_FB_TraderCount"), _traderCount);
            if (_serverUpdatedTime == 0)
                SaveTimeText.text = UserService.GetTranslatedNewMessage("UI_FB_CurrentSaveText");
            else
            {
                // The server time is seconds after the Unix epoch, converted to local time. For
                // example, 86400 is Jan 02, 1970 (00:00) in UTC before the local conversion.
                var dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                dt = dt.AddSeconds(_serverUpdatedTime).ToLocalTime();
                SaveTimeText.text = string.Format("{0}: {1}", UserService.GetTranslatedNewMessage("UI_FB_DateText"), dt.ToString("MMM dd, yyyy (HH:mm)"));
            }
        }

        public void OnBtnClick()
        {
            // Init may get a null callback, as FBRestoreSavePanelView passes, and clicks then do
            // nothing.
            if (_cb != null)
            {
                _cb(_isServerSave);
            }
        }
    }
}
