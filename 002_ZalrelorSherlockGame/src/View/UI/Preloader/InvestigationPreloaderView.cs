using System.Collections;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Comics;
using System;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Comics;
using Zalrelor.Sherlock.Game.View.UI.Image;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.State;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace Zalrelor.Sherlock.Game.View.UI.Preloader
{
    /// <summary>
    /// Base preloader that pages through the showable pages of a comic and spins a loading
    /// indicator while in the Loading state.
    /// </summary>
    public abstract class InvestigationPreloaderView<TComicsPage> : PreloaderView, IInvestigationPreloaderView
        where TComicsPage : class, IComicsPage
    {
        [SerializeField]
        private UIButtonField _launchInvestigationButton;

        [SerializeField]
        private UIImageField _loadingIndicator;
        
        protected abstract IStateBehaviour<InvestigationLaunchPreloaderState> stateBehaviour { get; }
        protected abstract IUIComics<TComicsPage> comicsDisplay { get; }
        
        protected abstract void SetupComplete();
        protected abstract void DoUpdateView();
        
        public ITrigger launchTrigger => _launchInvestigationButton?.value;

        #region IInvestigationPreloaderView implementation
        /// <summary>
        /// Every assignment rebuilds the view, even when the value is unchanged.
        /// </summary>
        public bool isLoading
        {
            get => _isLoading;
            set
            {
                _isLoading = value;
                UpdateView();
            }
        }

        public void Setup(IComics comics, ICoroutineRunner coroutineRunner, bool loading)
        {
            // A null runner keeps the previous one, so Setup can be called again without it.
            if (coroutineRunner != null)
            {
                _coroutineRunner = coroutineRunner;
            }
            
            _comics = comics;
            _isLoading = loading;
            _endIndex = -1;

            var index = -1;
            var page = default(TComicsPage);
            
            if (comics?.pages.Length > 0)
            {
                for (int i = 0, length = comics.pages.Length; i < length; i++)
                {
                    var item = comics.pages[i];
                    if (item.imageRes == null)
                    {
                        // Every page must have an image resource, shown or not; one missing
                        // resource fails the whole setup.
                        throw new ArgumentException($"All pages should have not null {nameof(item.imageRes)} resource");
                    }

                    // Start is the first showable page and end the last; for pages 0..4 showable
                    // at 1 and 3, start is 1, end is 3 and the count is 2.
                    if (item.canShow)
                    {
                        if (index == -1)
                        {
                            index = i;
                        }

                        // The count is not reset here, so repeated Setup calls add to it.
                        _showCount++;
                        _endIndex = i;
                    }
                }

                if (index != -1)
                {
                    page = comics.pages[index] as TComicsPage;
                }
            }

            _startIndex = index;
            SetComicsPage(page);
            SetupComplete();
        }
        #endregion

        protected void UpdateView()
        {
            DoUpdateView();
        }

        /// <summary>
        /// Moves to the nearest showable page in the given direction within start..end; nothing
        /// changes when none is found.
        /// </summary>
        protected void ChangePage(bool next)
        {
            if (comicsDisplay == null || _comics == null)
            {
                return;
            }
            
            var pages = _comics.pages;
            var index = Array.IndexOf(pages, _currentPage);
            var di = next ? 1 : -1;
            var newIndex = index;
            var i = index;
            // The loop starts at the current page and skips it, so it stops on the next showable
            // page or leaves the range.
            while (i >= 0 && i >= _startIndex && i <= _endIndex)
            {
                var item = pages[i];
                if (i != index && item.canShow)
                {
                    newIndex = i;
                    break;
                }
                
                i += di;
            }
            
            if (newIndex != index)
            {
                SetComicsPage(pages[newIndex] as TComicsPage);
            }
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            stateBehaviour?.RemoveStateChangeCallback(OnStateChange);
            
            _launchInvestigationButton?.Dispose();
            _launchInvestigationButton = null;
            
            _loadingIndicator?.Dispose();
            _loadingIndicator = null;

            _showCount = 0;
            _endIndex = -1;
            _startIndex = -1;
            _coroutineRunner = null;
        }

        private void SetComicsPage([CanBeNull] TComicsPage page)
        {
            if (comicsDisplay is not { } display)
            {
                return;
            }

            // Reassigning the same page is ignored, and a null page clears the display without a
            // view update.
            if (page != _currentPage)
            {
                _currentPage = page;
                display.source = page;

                if (page != null)
                {
                    UpdateView();
                }
            }
        }

        /// <summary>
        /// Subscribes on start and begins spinning at once if the state is already Loading.
        /// </summary>
        private void Start()
        {
            if (stateBehaviour is { } sb)
            {
                sb.AddStateChangeCallback(OnStateChange);
                if (sb.currentState == InvestigationLaunchPreloaderState.Loading)
                {
                    PlayLoaderAnimation();
                }
            }
        }

        /// <summary>
        /// Turns the indicator 45 degrees every 0.2 s, a full turn every 1.6 s, until the indicator
        /// is cleared.
        /// </summary>
        private IEnumerator RotateIndicator()
        {
            while (_loadingIndicator?.value != null)
            {
                var img = _loadingIndicator.value as UnityEngine.UI.Image;
                if (img != null)
                {
                    img.rectTransform.Rotate(Vector3.forward, 45f);
                }

                yield return new WaitForSeconds(0.2f);
            }
        }
        
        private void PlayLoaderAnimation()
        {
            // Only one spin coroutine runs at a time; nothing starts without a coroutine runner.
            if (_loaderCoroutine == null)
            {
                _loaderCoroutine = _coroutineRunner?.InvokeCoroutine(RotateIndicator());
            }
        }
        
        private void StopLoaderAnimation()
        {
            if (_loaderCoroutine != null)
            {
                _coroutineRunner?.InterruptCoroutine(_loaderCoroutine);
                _loaderCoroutine = null;
            }
        }

        private void OnStateChange(
            InvestigationLaunchPreloaderState prevState,
            InvestigationLaunchPreloaderState newState)
        {
            if (newState == InvestigationLaunchPreloaderState.Loading)
            {
                PlayLoaderAnimation();
            }
            else
            {
                StopLoaderAnimation();
            }
        }

        protected IComics _comics;
        protected TComicsPage _currentPage;
        
        private bool _isLoading;
        
        private int _startIndex = -1;
        private int _endIndex = -1;
        protected int _showCount;

        private ICoroutine _loaderCoroutine;
        
        protected ICoroutineRunner _coroutineRunner;
    }
}
