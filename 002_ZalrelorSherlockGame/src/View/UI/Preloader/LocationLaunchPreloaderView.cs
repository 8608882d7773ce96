/*
 * Shows key-point comic pages while a location loads and records which pages have been shown. It
 * switches the state behaviour between Loading and LoadedAndReadComics. Setup hands the player to
 * the comic display and then runs the base Setup. SetupComplete starts a timed page-flipping
 * coroutine when there is more than one page. Each view update registers the current page and,
 * while its image is still loading, keeps the page view hidden until the load callback fires.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Remote;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.UI.Comics;
using Zalrelor.Sherlock.Game.View.UI.Comics.KeyPoint;
using Zalrelor.Sherlock.Game.View.UI.State;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Serialization;

namespace Zalrelor.Sherlock.Game.View.UI.Preloader {
  public class LocationLaunchPreloaderView
      : InvestigationPreloaderView<IKeyPointComicsPage>, ILocationLaunchPreloaderView {
    /// <summary>
    /// Counts down from _showCount inside StepPages; reset to zero on dispose.
    /// </summary>
    private int _counter;
    private IModelList<IKeyPointComicsPage> _showedPages = new ModelList<IKeyPointComicsPage>();

    private ICoroutine _routine;

    /// <summary>
    /// The page whose image is still loading and whose load callback is attached; null when nothing
    /// is awaited.
    /// </summary>
    private IKeyPointComicsPage _waitingLoadPage;
    private const int SHOW_PAGE_DURATION_SECONDS = 10;

    [SerializeField]
    private UIKeyPointComicsField _comicsDisplay;

    [SerializeField]
    private InvestigationLaunchPreloaderStateBehaviourField _stateBehaviour;

    [SerializeField]
    private UIComponentViewField _pageViewComponent;

    protected override IStateBehaviour<InvestigationLaunchPreloaderState> stateBehaviour =>
        _stateBehaviour?.value;

    public IModelList<IKeyPointComicsPage> showedPages => _showedPages;

    protected override IUIComics<IKeyPointComicsPage> comicsDisplay => _comicsDisplay?.value;

    public void Setup(IPlayer player,
        IComics comics,
        ICoroutineRunner coroutineRunner,
        bool loading) {
      _comicsDisplay?.value.Setup(player);

      this.Setup(comics, coroutineRunner, loading);
    }

    protected override void SetupComplete() {
      if (_comics != null) {
        _counter = _showCount;

        // With one page or none there is nothing to flip, so no coroutine starts.
        if (_counter > 1) {
          _routine = _coroutineRunner?.InvokeCoroutine(StepPages());
        }
      }
    }

    protected override void DoUpdateView() {
      if (_showedPages != null && _currentPage != null) {
        if (!_showedPages.Contains(_currentPage)) {
          _showedPages.Add(_currentPage);
        }

        SetWaitingLoadPage(_currentPage);

        // The page view is active only when no image is awaited.
        _pageViewComponent?.value?.SetActive(_waitingLoadPage == null);
      }

      _stateBehaviour.value?.SetState(isLoading
          ? InvestigationLaunchPreloaderState.Loading
          : InvestigationLaunchPreloaderState.LoadedAndReadComics);
    }

    protected override void DoManagedDispose() {
      if (_routine != null) {
        _coroutineRunner?.InterruptCoroutine(_routine);
      }

      _comicsDisplay?.Dispose();
      _stateBehaviour?.Dispose();
      _counter = 0;
      _showedPages = null;
      _pageViewComponent?.Dispose();
      _pageViewComponent = null;
      SetWaitingLoadPage(null);
    }

    /// <summary>
    /// The first pass skips ChangePage because the first page is already displayed. Example with
    /// _showCount 3: the first page stays for 10 seconds, ChangePage runs at 10 and 20 seconds, and
    /// the loop ends after a final 10-second wait with the counter at 0.
    /// </summary>
    private IEnumerator StepPages() {
      while (_counter > 0) {
        if (_counter < _showCount) {
          ChangePage(true);
        }

        --_counter;

        yield return new WaitForSeconds(SHOW_PAGE_DURATION_SECONDS);
      }
    }

    /// <summary>
    /// Passing the same page again does nothing, which avoids duplicate subscriptions on repeated
    /// updates. Otherwise the old page is detached, and the new page is attached only while its
    /// image data is still null. An already loaded image or a null page leaves nothing awaited.
    /// </summary>
    private void SetWaitingLoadPage([CanBeNull] IKeyPointComicsPage page) {
      if (_waitingLoadPage != page) {
        _waitingLoadPage?.imageRes?.RemoveLoadDidComplete(OnPageImageDidLoad);
        _waitingLoadPage = null;

        var imageRes = page?.imageRes;
        if (imageRes != null) {
          if (imageRes.data == null) {
            _waitingLoadPage = page;
            imageRes.AddLoadDidComplete(OnPageImageDidLoad);
          }
        }
      }
    }

    /// <summary>
    /// The result is not inspected: any completion detaches the callback, clears the awaited page
    /// and requests UpdateView.
    /// </summary>
    private void OnPageImageDidLoad(IResult<IRemoteModel> result) {
      _waitingLoadPage?.imageRes?.RemoveLoadDidComplete(OnPageImageDidLoad);
      _waitingLoadPage = null;

      UpdateView();
    }
  }

  [Serializable]
  public class LocationLaunchPreloaderViewField
      : SerializableField<LocationLaunchPreloaderView, ILocationLaunchPreloaderView> {}
}
