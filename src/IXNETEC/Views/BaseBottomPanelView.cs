/*
 * Base class for bottom panels. It shows and hides the object through overridable transition hooks
 * and fills translated texts. Unlike BasePanelView, it does not touch the view manager's panel
 * stack or background overlay.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class BaseBottomPanelView : BaseView
    {
        public TranslateTextObject[] TranslateTextList;

        public virtual void Show(bool transition = true)
        {
            if (transition)
            {
                // TransitionIn runs the callback immediately unless a subclass overrides it. In
                // that case activation waits for whatever the override does.
                TransitionIn(() =>
                {
                    gameObject.SetActive(true);
                });
            }
            else
            {
                gameObject.SetActive(true);
            }
        }

        public virtual void Close(bool transition = true)
        {
            // Subscriptions are disposed before hiding, so no change handler fires during the
            // transition out.
            Dispose(true);

            if (transition)
            {
                TransitionOut(() =>
                {
                    gameObject.SetActive(false);
                });
            }
            else
            {
                gameObject.SetActive(false);
            }

            StopAllCoroutines();
        }

        public virtual void TransitionIn(Action callback)
        {
            callback();
        }

        public virtual void TransitionOut(Action callback)
        {
            callback();
        }

        public virtual void UpdateTranslateText()
        {
            UpdateTranslateFontSize();

            foreach (var item in TranslateTextList)
            {
                if (item.TranslateText != null)
                {
                    item.TranslateText.text = UserService.GetTranslatedNewMessage(item.TextValue);
                }
            }
        }
    }
}
