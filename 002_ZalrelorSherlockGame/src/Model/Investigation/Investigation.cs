using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Investigation
{
	/// <summary>
	/// An investigation. A mission is available while it is not completed and every mission it
	/// depends on is; at most maxMissionsAtOnce of them, in mission order, are available at once.
	/// While the investigation is in progress, missions that become available are announced by
	/// UpdatedAvailableMissions.
	/// </summary>
	public class Investigation : Model, IInvestigation
	{
		private ITimeManager _timeManager;
		private IChapter _chapter;
		private byte _maxMissionsAtOnce;
		private InvestigationState _state;
		private bool _isGotPrize;

		[DisposeMode(DisposeModeType.Required)]
		private List<IMission> _missions;
		private IMission[] _missionsArray;

		private List<IInvestigationLogEntry> _logEntries = new List<IInvestigationLogEntry>();

		/// <summary>
		/// The missions known to be available while the investigation is in progress; empty in
		/// any other state.
		/// </summary>
		private List<IMission> _availableMissions = new List<IMission>();

		private ILocation _currentLocation;

		/// <summary>
		/// The investigation becomes the parent of every mission.
		/// </summary>
		public Investigation([NotNull] ITimeManager timeManager, [NotNull] IChapter chapter,
			[NotNull] IMission[] missions, byte maxMissionsAtOnce)
		{
			if (timeManager == null) throw new ArgumentNullException(nameof(timeManager));
			if (chapter == null) throw new ArgumentNullException(nameof(chapter));
			if (missions == null) throw new ArgumentNullException(nameof(missions));

			_timeManager = timeManager;
			_chapter = chapter;
			_maxMissionsAtOnce = maxMissionsAtOnce;
			_missions = new List<IMission>(missions.Length);

			for (int i = 0, n = missions.Length; i < n; i++)
			{
				AttachMission(missions[i]);
			}
		}

		public event EventHandler<IReadOnlyList<IMission>> UpdatedAvailableMissions;

		public event EventHandler StateChanged;

		/// <summary>
		/// Setting InProgress announces the missions available from then on.
		/// </summary>
		public InvestigationState state
		{
			get => _state;
			set
			{
				if (_state == value) return;

				_state = value;
				StateChanged?.Invoke(this, EventArgs.Empty);
				UpdateAvailableMissions();
			}
		}

		public byte maxMissionsAtOnce => _maxMissionsAtOnce;

		/// <summary>
		/// The share of completed actions, next chapter actions left out, in whole percents.
		/// </summary>
		public byte progressPct
		{
			get
			{
				int total = 0, completed = 0;
				for (int i = 0, n = _missions.Count; i < n; i++)
				{
					var actions = _missions[i].actions;
					for (int j = 0, m = actions.Length; j < m; j++)
					{
						if (actions[j].type == MissionActionType.NextChapter) continue;

						total++;
						if (actions[j].isCompleted) completed++;
					}
				}

				return (byte) (total > 0 ? completed * 100 / total : 0);
			}
		}

		public IChapter chapter => _chapter;

		public IMission[] missions => _missionsArray ?? (_missionsArray = _missions.ToArray());

		public IReadOnlyList<IInvestigationLogEntry> LogEntries => _logEntries;

		public ILocation currentLocation => _currentLocation;

		/// <summary>
		/// -1 while no location of the chapter is current.
		/// </summary>
		public int currentLocationIndex => _currentLocation != null ? Array.IndexOf(_chapter.locations, _currentLocation) : -1;

		public IMissionAction startingAction { get; set; }

		public IEmbeddedScriptRunner scriptRunner { get; set; }

		public bool isGotPrize
		{
			get => _isGotPrize;
			set => _isGotPrize = value;
		}

		public IReadOnlyList<IMission> GetAvailableMissions()
		{
			var result = new List<IMission>();
			for (int i = 0, n = _missions.Count; i < n; i++)
			{
				if (_maxMissionsAtOnce > 0 && result.Count >= _maxMissionsAtOnce) break;

				var mission = _missions[i];
				if (!mission.isCompleted && AreDependenciesCompleted(mission))
				{
					result.Add(mission);
				}
			}

			return result;
		}

		public IMission GetMissionByNum(int num)
		{
			for (int i = 0, n = _missions.Count; i < n; i++)
			{
				if (_missions[i].num == num) return _missions[i];
			}

			return null;
		}

		public void ChangeLocation(ILocation location)
		{
			if (location == null) throw new ArgumentNullException(nameof(location));

			_currentLocation = location;
		}

		/// <summary>
		/// Restores the saved progress. Missions in completedMissions are completed, the others
		/// take their saved active state. The missions available after the restore are not
		/// announced.
		/// </summary>
		public void Update(CurrentInvestigationData data)
		{
			if (data == null) throw new ArgumentNullException(nameof(data));

			var completedMissions = data.completedMissions ?? new int[0];
			for (int i = 0, n = _missions.Count; i < n; i++)
			{
				var mission = _missions[i];
				mission.Update(FindActiveMission(data.activeMissions, mission.num), completedMissions.Contains(mission.num));
			}

			_logEntries.Clear();
			if (data.logDataList != null)
			{
				_logEntries.AddRange(data.logDataList);
			}

			_isGotPrize = data.isGotPrize;

			_availableMissions.Clear();
			if (data.currentState == InvestigationState.InProgress)
			{
				_availableMissions.AddRange(GetAvailableMissions());
			}

			if (_state != data.currentState)
			{
				_state = data.currentState;
				StateChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public void AddMission(IMission mission)
		{
			if (mission == null) throw new ArgumentNullException(nameof(mission));

			AttachMission(mission);
			UpdateAvailableMissions();
		}

		public void AddLogEntry(IInvestigationLogEntry logEntry)
		{
			if (logEntry == null) throw new ArgumentNullException(nameof(logEntry));

			_logEntries.Add(logEntry);
		}

		public override string ToString()
		{
			return $"Investigation{{season={_chapter?.season}, chapter={_chapter?.num}, state={_state}"
				+ $", missions={_missions?.GetStringRepresentation()}, maxMissionsAtOnce={_maxMissionsAtOnce}"
				+ $", isGotPrize={_isGotPrize}, logEntries={_logEntries?.Count ?? 0}, currentLocation={_currentLocation?.uid ?? "null"}}}";
		}

		/// <summary>
		/// The missions belong to the investigation and are disposed with it; the chapter and the
		/// script runner are only released.
		/// </summary>
		protected override void DoManagedDispose()
		{
			if (_missions != null)
			{
				for (int i = 0, n = _missions.Count; i < n; i++)
				{
					_missions[i].PropertyChanged -= OnMissionPropertyChanged;
					_missions[i].Dispose();
				}
			}

			_missions = null;
			_missionsArray = null;
			_availableMissions = null;
			_logEntries = null;
			_chapter = null;
			_timeManager = null;
			_currentLocation = null;
			startingAction = null;
			scriptRunner = null;
			UpdatedAvailableMissions = null;
			StateChanged = null;
		}

		private void AttachMission([NotNull] IMission mission)
		{
			if (mission == null) throw new ArgumentException("Mission can't be null.", nameof(mission));

			mission.parent = this;
			mission.PropertyChanged += OnMissionPropertyChanged;
			_missions.Add(mission);
			_missionsArray = null;
		}

		/// <summary>
		/// A dependency is the num of the mission to complete first.
		/// </summary>
		private bool AreDependenciesCompleted([NotNull] IMission mission)
		{
			var dependencies = mission.dependencies;
			if (dependencies == null) return true;

			for (int i = 0, n = dependencies.Length; i < n; i++)
			{
				var dependency = GetMissionByNum(dependencies[i]);
				if (dependency == null || !dependency.isCompleted) return false;
			}

			return true;
		}

		[CanBeNull]
		private static ActiveMissionData FindActiveMission([CanBeNull] IList<ActiveMissionData> activeMissions, ushort num)
		{
			if (activeMissions == null) return null;

			for (int i = 0, n = activeMissions.Count; i < n; i++)
			{
				if (activeMissions[i].num == num) return activeMissions[i];
			}

			return null;
		}

		/// <summary>
		/// While in progress, remembers the available missions and announces those that weren't
		/// available before.
		/// </summary>
		private void UpdateAvailableMissions()
		{
			if (_state != InvestigationState.InProgress)
			{
				_availableMissions.Clear();
				return;
			}

			var available = GetAvailableMissions();
			var added = new List<IMission>();
			for (int i = 0, n = available.Count; i < n; i++)
			{
				if (!_availableMissions.Contains(available[i])) added.Add(available[i]);
			}

			_availableMissions.Clear();
			_availableMissions.AddRange(available);

			if (added.Count > 0)
			{
				UpdatedAvailableMissions?.Invoke(this, added);
			}
		}

		private void OnMissionPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.Has(nameof(IMission.isCompleted)))
			{
				UpdateAvailableMissions();
			}
		}
	}
}
