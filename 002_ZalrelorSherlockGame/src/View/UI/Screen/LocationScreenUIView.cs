using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.View.UI.Panel.Profile;
using Zalrelor.Sherlock.Game.View.UI.Window.Notebook;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Screen
{
	/// <summary>
	/// Screen-level view of the location screen; each serialized field wraps one child view and is
	/// disposed with the screen.
	/// </summary>
	public class LocationScreenUIView : UIComponentView, ILocationScreenUIView
	{
		[SerializeField]
		private UIButtonField _settingsButton;

		[SerializeField]
		private UIButtonField _playButton;

		[SerializeField]
		private UIButtonField _notebookButton;

		[SerializeField]
		private UIPlayerCashPanelField _cashPanel;

		[SerializeField]
		private UIPlayerLivesPanelField _livesPanel;

		[SerializeField]
		private UIPlayerStarsPanelField _starsPanel;

		[SerializeField]
		private UICoverField _cover;

		[SerializeField]
		private UIComponentViewField _shadows;

		[SerializeField]
		private UINotebookButtonStateBehaviourField _stateBehaviour;

		public IUIButton settingsButton
		{
			get => _settingsButton?.value;
			// The setter creates the wrapper on demand so a view assigned from code works even
			// when nothing was serialized for it.
			set
			{
				if (_settingsButton == null)
					_settingsButton = new UIButtonField();

				_settingsButton.value = value;
			}
		}

		public IUIButton playButton
		{
			get => _playButton?.value;
			set
			{
				if (_playButton == null)
					_playButton = new UIButtonField();

				_playButton.value = value;
			}
		}

		public IUIButton notebookButton
		{
			get => _notebookButton?.value;
			set
			{
				if (_notebookButton == null)
					_notebookButton = new UIButtonField();

				_notebookButton.value = value;
			}
		}

		public IUIPlayerCashPanel cashPanel
		{
			get => _cashPanel?.value;
			set
			{
				if (_cashPanel == null)
					_cashPanel = new UIPlayerCashPanelField();

				_cashPanel.value = value;
			}
		}

		public IUIPlayerLivesPanel livesPanel
		{
			get => _livesPanel?.value;
			set
			{
				if (_livesPanel == null)
					_livesPanel = new UIPlayerLivesPanelField();

				_livesPanel.value = value;
			}
		}

		public IUIPlayerStarsPanel starsPanel
		{
			get => _starsPanel?.value;
			set
			{
				if (_starsPanel == null)
					_starsPanel = new UIPlayerStarsPanelField();

				_starsPanel.value = value;
			}
		}

		public IUICover cover
		{
			get => _cover?.value;
			// Cover may be assigned only once; a second assignment throws rather than replacing
			// the existing cover.
			set
			{
				if (_cover == null)
					_cover = new UICoverField();
				else if (_cover.value != null)
					throw new InvalidOperationException("Cover already set.");

				_cover.value = value;
			}
		}

		public IUIComponentView shadows => _shadows?.value;

		/// <summary>
		/// Does nothing when no state behaviour is attached.
		/// </summary>
		public void SetActionsShowed(bool actionsShowed) => _stateBehaviour?.value?.SetState(actionsShowed);

		public override string ToString()
			=> $"{nameof(LocationScreenUIView)}{{name={name}}}";

		/// <summary>
		/// Base disposal runs first, then every wrapper is disposed and cleared so a disposed
		/// screen holds no child references.
		/// </summary>
		protected override void DoManagedDispose()
		{
			base.DoManagedDispose();
            
			_settingsButton?.Dispose();
			_settingsButton = null;
            
			_playButton?.Dispose();
			_playButton = null;
            
			_notebookButton?.Dispose();
			_notebookButton = null;
            
			_cashPanel?.Dispose();
			_cashPanel = null;
            
			_livesPanel?.Dispose();
			_livesPanel = null;
            
			_starsPanel?.Dispose();
			_starsPanel = null;
            
			_cover?.Dispose();
			_cover = null;
            
			_shadows?.Dispose();
			_shadows = null;
            
			_stateBehaviour?.Dispose();
			_stateBehaviour = null;
		}
	}
	
	[Serializable]
	public class LocationScreenUIViewField : SerializableField<LocationScreenUIView, ILocationScreenUIView>
	{
	}
}
