using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Investigation
{
	/// <summary>
	/// A mission: a row of actions done one after another. The mission follows its current action:
	/// once that action is completed the next one becomes current, and after the last one the
	/// mission is completed.
	/// </summary>
	public class Mission : Model<IInvestigation>, IMission
	{
		private ushort _num;
		private string _localizedTitle;
		private ushort[] _dependencies;
		private ushort _actionCost;
		private bool _isCompleted;
		private IResource<ISprite> _iconRes;

		[DisposeMode(DisposeModeType.Required)]
		private IMissionAction[] _actions;

		[CanBeNull]
		private IMissionAction _currentAction;

		/// <summary>
		/// Set while Update restores the actions, so that their change events don't move the mission
		/// on.
		/// </summary>
		private bool _isUpdating;

		/// <summary>
		/// The mission becomes the parent of every action. The first action is current.
		/// </summary>
		public Mission(ushort num, [CanBeNull] string localizedTitle, [CanBeNull] ushort[] dependencies,
			[NotNull] IMissionAction[] actions, ushort actionCost)
		{
			if (actions == null) throw new ArgumentNullException(nameof(actions));

			_num = num;
			_localizedTitle = localizedTitle;
			_dependencies = dependencies ?? new ushort[0];
			_actions = actions;
			_actionCost = actionCost;

			for (int i = 0, n = actions.Length; i < n; i++)
			{
				var action = actions[i];
				if (action == null) throw new ArgumentException("Action can't be null.", nameof(actions));

				action.parent = this;
				action.PropertyChanged += OnActionPropertyChanged;
			}

			_currentAction = actions.Length > 0 ? actions[0] : null;
		}

		/// <inheritdoc />
		public ushort num => _num;

		/// <inheritdoc />
		public string localizedTitle => _localizedTitle;

		/// <summary>
		/// The nums of the missions to complete first.
		/// </summary>
		public ushort[] dependencies => _dependencies;

		/// <inheritdoc />
		public IMissionAction[] actions => _actions;

		/// <inheritdoc />
		public IMissionAction currentAction => _currentAction;

		/// <inheritdoc />
		public ushort actionCost => _actionCost;

		/// <inheritdoc />
		public bool isCompleted => _isCompleted;

		/// <inheritdoc />
		public IResource<ISprite> iconRes
		{
			get => _iconRes;
			set => SetProperty(ref _iconRes, value);
		}

		/// <summary>
		/// An action of another mission throws.
		/// </summary>
		public ushort GetActionIndex(IMissionAction action)
		{
			if (action == null) throw new ArgumentNullException(nameof(action));

			var index = Array.IndexOf(_actions, action);
			if (index < 0) throw new ArgumentException("Action doesn't belong to mission " + _num, nameof(action));

			return (ushort) index;
		}

		/// <summary>
		/// A completed mission has all its actions completed and no current action. Otherwise the
		/// actions before the saved current one are completed and those after it are not started;
		/// without saved data the first action is current and nothing is started. A sped-up timer
		/// counts as completed.
		/// </summary>
		public void Update(ActiveMissionData activeMissionData, bool completed)
		{
			var count = _actions.Length;
			var currentIndex = completed ? count : activeMissionData?.currentAction ?? 0;

			_isUpdating = true;
			try
			{
				for (var i = 0; i < count; i++)
				{
					var action = _actions[i];
					if (i < currentIndex)
					{
						action.Update(MissionActionState.Completed, default(DateTime));
					}
					else if (i > currentIndex || activeMissionData == null || activeMissionData.actionStarted.IsDefault())
					{
						action.Update(MissionActionState.None, default(DateTime));
					}
					else if (action.type == MissionActionType.WithTimer && !activeMissionData.timerStarted.IsDefault())
					{
						action.Update(activeMissionData.speedUp ? MissionActionState.TimerCompleted : MissionActionState.TimerStarted,
							activeMissionData.timerStarted);
					}
					else
					{
						action.Update(MissionActionState.Started, default(DateTime));
					}
				}
			}
			finally
			{
				_isUpdating = false;
			}

			_currentAction = currentIndex < count ? _actions[currentIndex] : null;
			_isCompleted = completed;
			RaiseAllPropertiesChanged();
		}

		/// <inheritdoc />
		public override string ToString()
		{
			return $"Mission{{num={_num}, localizedTitle={_localizedTitle}, dependencies={_dependencies.GetStringRepresentation()}"
				+ $", actions={_actions?.Length ?? 0}, currentAction={(_currentAction != null ? Array.IndexOf(_actions, _currentAction) : -1)}"
				+ $", actionCost={_actionCost}, isCompleted={_isCompleted}}}";
		}

		/// <summary>
		/// The actions belong to the mission and are disposed with it.
		/// </summary>
		protected override void DoManagedDispose()
		{
			if (_actions != null)
			{
				for (int i = 0, n = _actions.Length; i < n; i++)
				{
					_actions[i].PropertyChanged -= OnActionPropertyChanged;
					_actions[i].Dispose();
				}
			}

			_actions = null;
			_currentAction = null;
			_dependencies = null;
			_localizedTitle = null;
			_iconRes = null;
			_isCompleted = false;
		}

		private void OnActionPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var action = _currentAction;
			if (_isUpdating || action == null || sender != action || !action.isCompleted) return;

			var next = Array.IndexOf(_actions, action) + 1;
			if (next < _actions.Length)
			{
				_currentAction = _actions[next];
				RaisePropertyChanged(nameof(currentAction));
			}
			else
			{
				_currentAction = null;
				_isCompleted = true;
				RaisePropertyChanged(nameof(currentAction));
				RaisePropertyChanged(nameof(isCompleted));
			}
		}
	}
}
