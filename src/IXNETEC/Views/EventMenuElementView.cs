/*
 * Shows one event entry in the event menu: a banner, a translated title, an optional new marker
 * and a countdown that the owning panel refreshes every frame through UpdateText. Before the buy
 * start time it shows a starts-in text and bar. After that it shows the remaining time and the
 * started bar, and it returns false once the end time is reached so the caller can retire the
 * element. _lastRemainTime limits how often the countdown text is rewritten, and Init resets it so
 * that a reused element redraws on its first update.
 */
using UnityEngine;
using UnityEngine.UI;
using Melsatra.EventService;
using IXNETEC.Business;
using DG.Tweening;

namespace IXNETEC.Views
{
    public class EventMenuElementView : BaseElementView
    {
        private const int OneDayInSecond = 86400;

        public int EventId
        {
            get
            {
                if (_data != null)
                {
                    return _data.EventId;
                }

                return 0;
            }
        }

        public Text TextEventCountDown;
        public Text TextStartCountDown;
        public Image ImageBanner;
        public Text TextTitle;
        public Image ImageNew;
        public Image ImageRightStartedBar;
        public Image ImageRightStartInBar;

        /// <summary>
        /// Init applies one of these widths to the title, depending on whether the new marker is
        /// shown.
        /// </summary>
        public float WidthForNew;
        public float WidthForNotNew;

        private System.Action<EventMenuElementView> _cb;
        private EventData _data;
        /// <summary>
        /// Last countdown value written to a text, in seconds; 0 means nothing has been written
        /// since Init, which forces the next update to write.
        /// </summary>
        private long _lastRemainTime;

        public void Init(EventData data, System.Action<EventMenuElementView> cb, bool isNew = false)
        {
            _cb = cb;
            _data = data;
            _lastRemainTime = 0;

            ImageBanner.sprite = ViewManager.UIAtlas.GetSprite(_data.SmallBannerStr);
            ImageNew.gameObject.SetActive(isNew);

            if (isNew)
            {
                TextTitle.rectTransform.SetWidth(WidthForNew);
            }
            else
            {
                TextTitle.rectTransform.SetWidth(WidthForNotNew);
            }

            UpdateTranslateText();
        }

        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();
            TextTitle.text = UserService.GetTranslatedNewMessage(_data.EventName);
        }

        public bool UpdateText(long serverTime)
        {
            // Returning false at or past the end time is the signal the panel uses to drop this
            // element.
            var remainTime = _data.EventEndTime - serverTime;

            if (remainTime <= 0)
                return false;

            if (_data.EventStartBuyTime > serverTime)
            {
                if (ImageRightStartedBar.IsActive())
                {
                    ImageRightStartedBar.gameObject.SetActive(false);
                }

                if (!ImageRightStartInBar.IsActive())
                {
                    ImageRightStartInBar.gameObject.SetActive(true);
                }

                var startInRemainTime = _data.EventStartBuyTime - serverTime;

                // The text is rewritten when a day or more remains and the value has fallen by at
                // least 60 since the last write, for example 90000 then 89940. Under a day it is
                // rewritten on every change, and it is always rewritten right after Init.
                if ((startInRemainTime >= OneDayInSecond && _lastRemainTime - startInRemainTime >= 60) ||
                    (startInRemainTime < OneDayInSecond && startInRemainTime != _lastRemainTime) ||
                    _lastRemainTime == 0)
                {
                    _lastRemainTime = startInRemainTime;
                    var text = UserService.GetTranslatedNewMessage("UI_EventElement_StartIn");

                    text = text.Replace("[DURATION]",
                        Converters.UnitTimerText((int) startInRemainTime, false, 1));

                    TextStartCountDown.text = text;
                }
            }
            else
            {
                //时间
                if ((remainTime >= OneDayInSecond && _lastRemainTime - remainTime >= 60) ||
                    (remainTime < OneDayInSecond && remainTime != _lastRemainTime) ||
                    _lastRemainTime == 0 || !ImageRightStartedBar.IsActive())
                {
                    // The inactive-bar test in the condition forces one rewrite on the switch from
                    // the starts-in state, where _lastRemainTime still holds the smaller starts-in
                    // value and the 60-second drop test would fail.
                    if (!ImageRightStartedBar.IsActive())
                    {
                        ImageRightStartedBar.gameObject.SetActive(true);
                    }

                    if (ImageRightStartInBar.IsActive())
                    {
                        ImageRightStartInBar.gameObject.SetActive(false);
                    }

                    _lastRemainTime = remainTime;

                    TextEventCountDown.text = Converters.UnitTimerText((int) remainTime, true,
                        3);
                }
            }

            return true;
        }

        public void OnBtnSelfClick()
        {
            _cb?.Invoke(this);
        }
    }
}
