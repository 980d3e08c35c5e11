/*
 * Base class for list rows inside a ScrollRect. It resolves services lazily, keeps a list of
 * subscriptions to dispose, and applies translations and font sizes. While enabled, a coroutine
 * checks ten times a second whether the row is near the viewport and shows or hides only its first
 * child. Rows must call UpdateScrollRect before that check does anything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Melsatra;
using IXNETEC.Managers;
using IXNETEC.Services;

namespace IXNETEC.Views
{
    public abstract class BaseElementView : MonoBehaviour, IDisposable
    {
        private UserService _UserService = null;
        /// <summary>
        /// Each service getter resolves once through SC and then returns the cached instance.
        /// </summary>
        public UserService UserService {get {if (_UserService == null) _UserService = SC.Resolve<UserService>(); return _UserService; } }
        private ViewManager _ViewManager;
        public ViewManager ViewManager { get { if (_ViewManager == null) { _ViewManager = SC.Resolve<ViewManager>(); } return _ViewManager; } }
        private EffectManager _EffectManager;
        public EffectManager EffectManager { get { if (_EffectManager == null) { _EffectManager = SC.Resolve<EffectManager>(); } return _EffectManager; } }
        private SoundManager _SoundManager;
        public SoundManager SoundManager { get { if (_SoundManager == null) { _SoundManager = SC.Resolve<SoundManager>(); } return _SoundManager; } }
        private List<IDisposable> _disposables = new List<IDisposable>();
        private TapjoyManager _TapjoyManager;
        protected TapjoyManager TapjoyManager { get { if (_TapjoyManager == null) { _TapjoyManager = SC.Resolve<TapjoyManager>(); } return _TapjoyManager; } }

        private ScrollRect _scrollRect;
	    private RectTransform _selfRectTransform;
        private RectTransform _scrollRectTransform;
        private GameObject _firstChild;
        private bool _shouldShow;

        public TranslateTextObject[] TranslateTextList;
        public TranslationFontSize[] TranslationFontSizeList;

        /// <summary>
        /// Caches only once. It requires a ScrollRect in a parent and at least one child, because
        /// GetChild(0) throws when there are none.
        /// </summary>
        public void UpdateScrollRect()
        {
            if (_scrollRect == null)
            {
                _selfRectTransform = GetComponent<RectTransform>();
                _scrollRect = gameObject.GetComponentInParent<ScrollRect>();
                _scrollRectTransform = _scrollRect.GetComponent<RectTransform>();
                _firstChild = transform.GetChild(0).gameObject;
            }
        }

        public void OnEnable()
        {
            StartCoroutine(UpdateShowElement());
        }

        // This will be called only when disabled.
        public void OnDisable()
        {
            StopAllCoroutines();
        }

        /// <summary>
        /// Only the first child is toggled. The row itself stays active, so OnDisable never stops
        /// this loop.
        /// </summary>
        System.Collections.IEnumerator UpdateShowElement()
        {
            while (true)
            {
                // 放到 scrollrect 裏的東西, scrollRect 就不會再刷新它, 需要自行判斷刷新
                if (_scrollRect != null && _firstChild != null)
                {
                    // The row's position is taken in the scroll rect's local space, and the row
                    // counts as visible while |y| is under the viewport height. For example, with
                    // height 800, y = -900 hides the row and y = -300 shows it.
                    _shouldShow = Mathf.Abs(_scrollRect.transform.InverseTransformPoint(_selfRectTransform.position).y) < _scrollRectTransform.rect.height;

                    if (_shouldShow != _firstChild.activeSelf)
                    {
                        _firstChild.SetActive(_shouldShow);
                    }
                }

                yield return new WaitForSeconds(0.1f);
            }
        }

        void OnDestroy()
        {
            Dispose();
        }

        protected void AddDisposable(IDisposable disposable)
        {
            _disposables.Add(disposable);
        }

        protected void RemoveDisposable(IDisposable disposable)
        {
            disposable.Dispose();
            _disposables.Remove(disposable);
        }

        public void ClearDisposables()
        {
            foreach (IDisposable disposable in _disposables)
            {
                disposable.Dispose();
            }
            _disposables.Clear();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes and empties the list exactly as ClearDisposables does. OnDestroy reaches it
        /// through Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (IDisposable disposable in _disposables)
                {
                    disposable.Dispose();
                }
                _disposables.Clear();
            }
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

        public virtual void UpdateTranslateFontSize()
        {
            foreach (var item in TranslationFontSizeList)
            {
                if (item.TranslateText != null)
                {
                    // The cast truncates. For example, OrgFontSize 30 at ratio 0.85 gives 25.5,
                    // which becomes 25.
                    var newFontSize = (int)(item.OrgFontSize * UserService.GetTranslationFontSizeRatio());
                    item.TranslateText.fontSize = newFontSize;

                    // With best fit on, the maximum size is capped as well, or best fit could grow
                    // the text past the scaled size.
                    if (item.TranslateText.resizeTextForBestFit)
                    {
                        item.TranslateText.resizeTextMaxSize = newFontSize;
                    }

                    // The font is assigned only when it differs, so repeated calls make no change
                    // when the language stays the same.
                    var font = UserService.IsEnglish() ? ViewManager.DefaultFont : ViewManager.OtherLanguageFont;

                    if (font != item.TranslateText.font)
                    {
                        item.TranslateText.font = font;
                    }
                }
            }
        }
    }
}
