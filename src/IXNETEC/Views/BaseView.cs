/*
 * Shared base for panel views. It provides lazily resolved, cached services, a list of
 * subscriptions disposed on Dispose or OnDestroy, font adjustment for translated text, and a
 * delayed database commit.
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
    public abstract class BaseView : MonoBehaviour, IDisposable
    {
        private UserService _UserService = null;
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

        public TranslationFontSize[] TranslationFontSizeList;

        /// <summary>
        /// Unlike the row version in BaseElementView, this does not cap resizeTextMaxSize. Best-fit
        /// texts on panels can therefore still grow past the scaled size.
        /// </summary>
        public virtual void UpdateTranslateFontSize()
        {
            foreach (var item in TranslationFontSizeList)
            {
                if (item.TranslateText != null)
                {
                    // The size is OrgFontSize times the language ratio, truncated to an int.
                    item.TranslateText.fontSize = (int)(item.OrgFontSize * UserService.GetTranslationFontSizeRatio());
                    var font = UserService.IsEnglish() ? ViewManager.DefaultFont : ViewManager.OtherLanguageFont;

                    if (font != item.TranslateText.font)
                    {
                        item.TranslateText.font = font;
                    }
                }
            }
        }

        public void InvokeCommitDatabase()
        {
            // Invoke finds the method by name. Renaming CommitDatabase would stop the commit
            // without any compile error. The 0.1 second delay means the commit happens after the
            // current frame's changes.
            Invoke("CommitDatabase", 0.1f);
        }

        private void CommitDatabase()
        {
            UserService.CommitDatabase();
        }

        void OnDestroy()
        {
            Dispose();
        }

        protected void AddDisposable(IDisposable disposable)
        {
            _disposables.Add(disposable);
        }

        /// <summary>
        /// The disposable is disposed even if it was never added to the list.
        /// </summary>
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
    }

}
