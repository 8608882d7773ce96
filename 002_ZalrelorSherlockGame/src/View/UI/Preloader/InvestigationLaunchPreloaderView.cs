using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.Model.Remote;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Comics;
using Zalrelor.Sherlock.Game.View.UI.Comics.Origin;
using Zalrelor.Sherlock.Game.View.UI.Image;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.State;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace Zalrelor.Sherlock.Game.View.UI.Preloader
{
	/// <summary>
	/// Preloader that shows origin comic pages while an investigation launches, with previous and
	/// next page buttons.
	/// </summary>
	public class InvestigationLaunchPreloaderView : InvestigationPreloaderView<IOriginComicsPage>, IInvestigationLaunchPreloaderView
	{
		[SerializeField]
		private UIOriginComicsField _originComicsDisplay;

		[SerializeField]
		private UIButtonField _previousPageButton;

		[SerializeField]
		private UIButtonField _nextPageButton;

		[SerializeField]
		private InvestigationLaunchPreloaderStateBehaviourField _stateBehaviour;
		
		private IComicsPage _waitingForLoadPage;

		#region InvestigationPreloaderView
		protected override IStateBehaviour<InvestigationLaunchPreloaderState> stateBehaviour => _stateBehaviour?.value;
		protected override IUIComics<IOriginComicsPage> comicsDisplay => _originComicsDisplay?.value;
		#endregion

		public override string ToString()
			=> $"{nameof(InvestigationLaunchPreloaderView)}{{name={name}}}";
		
		/// <summary>
		/// Page buttons are wired only when the comic has pages; otherwise any earlier callbacks
		/// are removed.
		/// </summary>
		protected override void SetupComplete()
		{
			if (_comics?.pages.Length > 0)
			{
				_nextPageButton?.value?.AddTriggerCallback(OnNextPageClicked);
				_previousPageButton?.value?.AddTriggerCallback(OnPrevPageClicked);
			}
			else
			{
				_nextPageButton?.value?.RemoveTriggerCallback(OnNextPageClicked);
				_previousPageButton?.value?.RemoveTriggerCallback(OnPrevPageClicked);
			}
		}

		protected override void DoUpdateView()
		{
			var pages = _comics.pages;
			var count = pages.Length;
			var index = -1;

			// Drops the wait on the previous next page before deciding what to wait for now.
			WatchLoadPageImage(null);
			
			bool isPrevHidden, isNextHidden;
			if (_currentPage is { } page)
			{
				index = Array.IndexOf(pages, page);
				// With no current page both buttons are hidden; the first page hides previous and
				// the last hides next.
				isPrevHidden = index == 0;
				isNextHidden = index == count - 1;
			}
			else
			{
				isNextHidden = true;
				isPrevHidden = true;
			}

			if (index >= 0)
			{
				SAnalytics.progression.ShowChapterOriginPage(_comics.season, _comics.chapter, index);
			}
				
			_previousPageButton?.value?.SetActive(!isPrevHidden);

			if (_nextPageButton?.value is { } nextDisplay)
			{
				nextDisplay.SetActive(!isNextHidden);
				if (!isNextHidden)
				{
					// index + 1 is in range because next is hidden on the last page.
					var p = pages[index + 1];
					// Кнопку показываем, только когда есть картинка у следующей страницы.
					if (p.imageRes is { state: RemoteModelLoadState.Loaded })
					{
						nextDisplay.interactable = true;
					}
					else
					{
						nextDisplay.interactable = false;
						// When the next page image finishes loading the view is rebuilt and the
						// button becomes clickable.
						WatchLoadPageImage(p);
					}
				}
			}

			var state = InvestigationLaunchPreloaderState.Loading;
			// While loading the state stays Loading; afterwards it is LoadedAndReadComics on the last
			// page and LoadedNotReadComics otherwise.
			if (!isLoading)
			{
				state = isNextHidden
					? InvestigationLaunchPreloaderState.LoadedAndReadComics
					: InvestigationLaunchPreloaderState.LoadedNotReadComics;
			}
			
			_stateBehaviour.value?.SetState(state);
		}

		protected override void DoManagedDispose()
		{
			base.DoManagedDispose();

			WatchLoadPageImage(null);

			_originComicsDisplay?.Dispose();
			_originComicsDisplay = null;
            
			_previousPageButton?.value?.RemoveTriggerCallback(OnPrevPageClicked);
			_previousPageButton?.Dispose();
			_previousPageButton = null;
            
			_nextPageButton?.value?.RemoveTriggerCallback(OnNextPageClicked);
			_nextPageButton?.Dispose();
			_nextPageButton = null;

			_stateBehaviour?.Dispose();
			_stateBehaviour = null;
		}

		private void OnNextPageClicked(ITrigger trigger) => ChangePage(true);
		private void OnPrevPageClicked(ITrigger trigger) => ChangePage(false);
		
		/// <summary>
		/// Watches at most one page; the old subscription is always removed before a new one is
		/// added.
		/// </summary>
		private void WatchLoadPageImage([CanBeNull] IComicsPage page)
		{
			_waitingForLoadPage?.imageRes?.RemoveLoadDidComplete(OnPageImageDidLoad);
			if (page?.imageRes is { } res)
			{
				_waitingForLoadPage = page;
				res.AddLoadDidComplete(OnPageImageDidLoad);
			}
			else
			{
				_waitingForLoadPage = null;
			}
		}
		
		private void OnPageImageDidLoad(IResult<IRemoteModel> res)
		{
			UpdateView();
		}
	}
    
    [Serializable]
    public class
	    InvestigationLaunchPreloaderViewField :
		    SerializableField<InvestigationLaunchPreloaderView, IInvestigationLaunchPreloaderView>
    {
    }
}
