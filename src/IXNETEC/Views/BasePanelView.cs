/*
 * Base class for popup panels. Show and Close switch the object on or off and keep the view
 * manager's background overlay and open-panel stack in step. Both go through overridable
 * transition hooks, which by default run their callback at once. Close also disposes
 * subscriptions, stops coroutines and closes the SDK banner.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class BasePanelView : BaseView
    {
        public TranslateTextObject[] TranslateTextList;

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

        public virtual void Show(bool transition = true)
        {
            if (transition)
            {
                TransitionIn(() =>
                {
                    // The panel is activated before the overlay update and the stack push, so both
                    // run with the panel already active.
                    gameObject.SetActive(true);
                    ViewManager.UpdateBgOverlay();
                    ViewManager.AddShowPanelToStack(this);
                });
            }
            else
            {
                gameObject.SetActive(true);
                ViewManager.UpdateBgOverlay();
                ViewManager.AddShowPanelToStack(this);
            }
        }

        public virtual void Close(bool transition = true)
        {
            // Disposal comes first, so subscriptions end even if an overridden TransitionOut
            // delays its callback.
            Dispose(true);

            if (transition)
            {
                TransitionOut(() =>
                {
                    gameObject.SetActive(false);
                    ViewManager.UpdateBgOverlay();
                    ViewManager.RemoveShowPanelInStack(this);
                });
            }
            else
            {
                gameObject.SetActive(false);
                ViewManager.UpdateBgOverlay();
                ViewManager.RemoveShowPanelInStack(this);
            }

            StopAllCoroutines();
            // Runs on every close, with or without a transition.
            UnityCallSDK.Instance.CloseBanner();
        }

        public virtual void TransitionIn(Action callback)
        {
            callback();
        }

        public virtual void TransitionOut(Action callback)
        {
            callback();
        }
    }
}
