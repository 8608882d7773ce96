/*
 * Models one step of a mission as a state machine over MissionActionState, with an optional
 * countdown timer for WithTimer actions. Live play calls Start, then for timed actions StartTimer,
 * optionally StartTimeUpProceed, and TimerCompleted, then StartCompleteProceed and Complete. Each
 * of these throws InvalidOperationException when the current state does not allow the step. Update
 * instead restores a saved state and timer start time and rebuilds the timer against the time
 * manager's clock. Flags such as isStarted and isTimerCompleted all come from the single _state
 * field, and state changes go through a helper that announces only the flags that flipped. The
 * action creates its timer through the factory and disposes it on Complete, Update or dispose.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Time;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.SpeedUpActionTimer;
using Zalrelor.Sherlock.Game.Model.Timer;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Investigation
{
	/// <summary>
	/// Действие в рамках расследования для получения улики.
	/// </summary>
	/// <seealso cref="Model{IMission}" />
	/// <seealso cref="IMissionAction" />
	public class MissionAction : Model<IMission>, IMissionAction
	{
		#region Fields

		/// <summary>
		/// Supplies the current time that Update compares a saved timer end against.
		/// </summary>
		private ITimeManager _timeManager;
		/// <summary>
		/// Creates the countdown timers used by StartTimer and Update.
		/// </summary>
		private ITimerFactory _timerFactory;
		private MissionActionType _type;
		/// <summary>
		/// Positive only for WithTimer actions and 0 for all others, as the constructor enforces.
		/// </summary>
		private int _totalTimerSeconds = 0;
		/// <summary>
		/// None until Start; every state flag exposed by this class is derived from this one field.
		/// </summary>
		private MissionActionState _state = MissionActionState.None;
		private string _localizedDoLabel;
		private string _localizedMotivationText;

		/// <summary>
		/// Null until StartTimer or a timed Update creates it, and set back to null when Complete
		/// or Update disposes it.
		/// </summary>
		[DisposeMode(DisposeModeType.Required)]
		private ITimer _timer;
		/// <summary>
		/// Changed through SetProduct or the speedUpProduct setter, and the setter raises a
		/// notification each time.
		/// </summary>
		private ISpeedUpActionTimerProduct _speedUpProduct;

		#endregion // Fields
		#region Init/Dispose

		public MissionAction([NotNull] ITimeManager timeManager, [NotNull] ITimerFactory timerFactory,
			MissionActionType type, int timerSeconds = 0, string localizedDoLabel = null, 
			string localizedMotivationText = null)
		{
			if (timeManager == null) throw new ArgumentNullException(nameof(timeManager));
			if (timerFactory == null) throw new ArgumentNullException(nameof(timerFactory));
			// For example, a WithTimer action with 300 seconds is accepted but one with 0 throws,
			// and a non-timer action must pass 0, so 300 throws.
			if (type == MissionActionType.WithTimer && timerSeconds <= 0)
			{
				throw new ArgumentOutOfRangeException(nameof(timerSeconds),
					$"Action with timer should have timer value greater than 0.");
			}
			if (type != MissionActionType.WithTimer && timerSeconds != 0)
			{
				throw new ArgumentOutOfRangeException(nameof(timerSeconds),
					$"Action with type {type} should have zero timer value.");
			}

			_timeManager           = timeManager;
			_timerFactory          = timerFactory;
			_type                  = type;
			_totalTimerSeconds     = timerSeconds;
			_localizedDoLabel      = localizedDoLabel;
			_localizedMotivationText = localizedMotivationText;
		}

		#endregion // Init/Dispose
		#region Properties

		#region IMissionAction Implementation

		public MissionActionType type => _type;
		public bool isCompleted => _state == MissionActionState.Completed;

		/// <summary>
		/// Counts every in-progress state as started but not None or Completed, so isStarted turns
		/// false again once the action completes.
		/// </summary>
		public bool isStarted => _state == MissionActionState.Started
			|| _state == MissionActionState.TimerStarted
			|| _state == MissionActionState.TimerTimeUpProceed || _state == MissionActionState.TimerCompleted
			|| _state == MissionActionState.CompleteProceed;

		public bool isTimeUpProceed => _state == MissionActionState.TimerTimeUpProceed;

		/// <summary>
		/// True only for timed actions whose state is TimerCompleted or later; for non-timer
		/// actions it is always false.
		/// </summary>
		public bool isTimerCompleted => type == MissionActionType.WithTimer
			&& (_state == MissionActionState.TimerCompleted
			|| _state == MissionActionState.CompleteProceed
			|| _state == MissionActionState.Completed);
		public bool isCompleteProceed => _state == MissionActionState.CompleteProceed;

		public ITimer timer => _timer;
		public ISpeedUpActionTimerProduct speedUpProduct
		{
			get => _speedUpProduct;
			set
			{
				_speedUpProduct = value;
				RaisePropertyChanged(nameof(speedUpProduct));
			}
		}

		/// <summary>
		/// Falls back to the default localized button label when none was given at construction.
		/// </summary>
		public string localizedDoLabel => _localizedDoLabel ?? Lang.missionActionDoBtnDefaultName.ToString();
		public int totalTimerSeconds => _totalTimerSeconds;

		public string localizedMotivationText => _localizedMotivationText;

		public void Start()
		{
			// Start is refused once the action is started or completed.
			if (isStarted) throw new InvalidOperationException("Action already started");
			if (isCompleted) throw new InvalidOperationException("Action already completed");

			SetStateAndRaisePropertyChanged(MissionActionState.Started);
		}

		public ITimer StartTimer()
		{
			if (type != MissionActionType.WithTimer) 
				throw new InvalidOperationException($"Can't start timer for action with type: {type}");
			if (isCompleted) throw new InvalidOperationException("Can't start timer for completed action");
			if (!isStarted) throw new InvalidOperationException("Can't start timer for not started action");

			// Only one timer per action is allowed: a second StartTimer throws, even after the
			// first has finished, until Complete or Update clears it.
			if (_timer != null)
				throw new InvalidOperationException("Can't start timer - timer already exist");

			// The state changes before the timer exists, so the timer notification is raised
			// separately right after the timer is created.
			SetStateAndRaisePropertyChanged(MissionActionState.TimerStarted);

			// The timer counts down totalTimerSeconds, and the caller gets the same instance that
			// the timer property exposes.
			_timer = _timerFactory.CreateCountDownTimer(totalTimerSeconds, nameof(MissionAction));
			RaisePropertyChanged(nameof(timer));

			return _timer;
		}

		public void StartTimeUpProceed()
		{
			if (type != MissionActionType.WithTimer)
				throw new InvalidOperationException($"Can't start time up proceed for action with type: {type}");
			if (isCompleted)
				throw new InvalidOperationException("Can't start time up proceed for completed action");
			if (!isStarted)
				throw new InvalidOperationException("Can't start time up proceed for not started action");
			// Time-up handling needs an existing timer, so StartTimer or a timed Update must have
			// created one first.
			if (_timer == null) throw new InvalidOperationException("Can't start time up proceed - timer not exist");

			SetStateAndRaisePropertyChanged(MissionActionState.TimerTimeUpProceed);
		}

		public void TimerCompleted()
		{
			if (type != MissionActionType.WithTimer) 
				throw new InvalidOperationException($"Can't completed timer for action with type: {type}");
			if (isCompleted) throw new InvalidOperationException("Can't complete timer for completed action");
			if (!isStarted) throw new InvalidOperationException("Can't complete timer for not started action");
			if (_timer == null) throw new InvalidOperationException("Can't complete timer - timer not exist");

			// The timer is paused before the state change so it stops counting once marked
			// complete; PauseTimer leaves alone a timer that is already paused or not running.
			PauseTimer();

			SetStateAndRaisePropertyChanged(MissionActionState.TimerCompleted);
		}

		public void StartCompleteProceed()
		{
			if (isCompleted)
				throw new InvalidOperationException("Can't start proceed completed action.");

			// Unlike the timer steps, this does not check the action type or the timer, so it
			// applies to simple and timed actions alike.
			if (!isStarted)
				throw new InvalidOperationException("Action not started yet");

			SetStateAndRaisePropertyChanged(MissionActionState.CompleteProceed);
		}

		public void Complete()
		{
			if (isCompleted) throw new InvalidOperationException("Action already completed");
			if (!isStarted)
				throw new InvalidOperationException("Action not started yet");

			// A timed action can complete only from TimerCompleted or CompleteProceed, the states
			// isTimerCompleted accepts before completion.
			if (type == MissionActionType.WithTimer && !isTimerCompleted)
				throw new InvalidOperationException("Can't complete action - timer is not completed");

			SetStateAndRaisePropertyChanged(MissionActionState.Completed);

			// Recorded before disposal so the timer notification is raised only when a timer
			// actually existed.
			var isRaiseTimer = _timer != null;
			if (isRaiseTimer)
			{
				_timer.Dispose();
				_timer = null;
			}

			SetStateAndRaisePropertyChanged(MissionActionState.Completed);
			if (isRaiseTimer) RaisePropertyChanged(nameof(timer));
		}

		/// <summary>
		/// Restores the action from saved data. It skips the ordering checks of the live methods
		/// and writes _state directly.
		/// </summary>
		public void Update(MissionActionState state, DateTime timerStarted)
		{
			// A timerStarted at its default value, as judged by IsDefault, means no timer data was
			// given.
			var isTimerUpdate = !timerStarted.IsDefault();
			if (type == MissionActionType.WithTimer)
			{
				// For timed actions the timer states require a start time, Started may carry one
				// or not, and every other state must not carry one.
				if (state == MissionActionState.TimerStarted
					|| state == MissionActionState.TimerTimeUpProceed
					|| state == MissionActionState.TimerCompleted)
				{
					if (!isTimerUpdate)
					{
						throw new ArgumentException(
							$"{nameof(timerStarted)} value required for state <{state}>", nameof(timerStarted));
					}
				}
				else if (state != MissionActionState.Started && isTimerUpdate)
				{
					throw new ArgumentException(
						$"Timer value not supported for state <{state}>", nameof(timerStarted));
				}
			}
			else
			{
				// Non-timer actions reject the timer states and any start time.
				if (state == MissionActionState.TimerStarted
					|| state == MissionActionState.TimerTimeUpProceed
					|| state == MissionActionState.TimerCompleted)
				{
					throw new ArgumentException(
						$"Unsupported state <{state}> for action with type <{type}>",
						nameof(state));
				}

				if (isTimerUpdate)
				{
					throw new ArgumentException(
						$"Timer value not supported for action with type <{type}>", nameof(timerStarted));
				}
			}

			_state = state;

			// Any existing timer is disposed so the new one matches the restored data.
			if (_timer != null)
			{
				_timer.Dispose();
				_timer = null;
			}

			if (isTimerUpdate)
			{
				// For example, totalTimerSeconds 600 with timerStarted 10:00 gives a timerEnd of
				// 10:10. At 10:15 that end has passed, while at 10:05 it has not.
				var timerEnd = timerStarted.AddSeconds(totalTimerSeconds);
				var currentTime = _timeManager.currentTime;
				if (timerEnd < currentTime)
				{
					// Time has already run out, so a zero-second timer is created and paused, and
					// the state becomes TimerCompleted whatever was saved.
					_timer = _timerFactory.CreateCountDownTimer(0, nameof(MissionAction));
					PauseTimer();
					if (state != MissionActionState.TimerCompleted)
					{
						_state = MissionActionState.TimerCompleted;
					}
				}
				else
				{
					// Time remains, so the timer counts to the saved end time. A saved
					// TimerCompleted keeps its state with the timer paused, while Started or
					// TimerTimeUpProceed becomes TimerStarted.
					_timer = _timerFactory.CreateCountDownTimerByDateTime(timerEnd, nameof(MissionAction));

					if (state == MissionActionState.TimerCompleted)
					{
						PauseTimer();
					}
					else if (state != MissionActionState.TimerStarted)
					{
						_state = MissionActionState.TimerStarted;
					}
				}
			}

			// _state was written directly, so every property is announced instead of only the
			// changed flags.
			RaiseAllPropertiesChanged();
		}

		/// <summary>
		/// A null product clears the current one and a speed-up product is stored; any other
		/// product type throws ArgumentException.
		/// </summary>
		public void SetProduct(IProduct product)
		{
			if (product == null)
			{
				this.speedUpProduct = null;
				return;
			}

			if (product is ISpeedUpActionTimerProduct speedUpProduct)
			{
				this.speedUpProduct = speedUpProduct;
				return;
			}

			throw new ArgumentException($"Invalid product of type {product.GetType()}", nameof(product));
		}

		#endregion // IMissionAction Implementation
		#region object Overrides

		/// <inheritdoc />
		public override string ToString()
		{
			string result = $"MissionAction{{type={type}, isStarted={isStarted}, isCompleted={isCompleted}, ";
			// Timer details are included only for timed actions.
			if (type == MissionActionType.WithTimer)
			{
				result += $"isTimerCompleted={isTimerCompleted}, " 
					+ $"timer={(timer as IStringRepresentable)?.ToString() ?? "null"}, "
					+ $"totalTimerSeconds={totalTimerSeconds}, ";
			}
			result += $"localizedDoLabel={localizedDoLabel}, "
				+ $"parent={(parent as IStringRepresentable)?.ToString() ?? "null"}}}";
			return result;
		}

		#endregion // object Overrides
		#endregion // Properties
		#region HasDataModel Overrides

		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
			_type = 0;
			_state = MissionActionState.None;
			_timerFactory = null;
			_localizedDoLabel = null;
			_totalTimerSeconds = 0;
			_timeManager = null;
			_timerFactory = null;

			// The action disposes the timer it holds, since it created that timer through the
			// factory.
			_timer?.Dispose();
			_timer = null;
			_speedUpProduct = null;
		}

		#endregion // HasDataModel Overrides
		#region Private methods

		/// <summary>
		/// Saves each derived flag, changes the state, then raises only the flags whose value
		/// flipped, and does nothing when the state is unchanged. For example, Started to
		/// TimerStarted changes no flag and raises nothing, while TimerStarted to TimerCompleted
		/// raises isTimerCompleted.
		/// </summary>
		private void SetStateAndRaisePropertyChanged(MissionActionState state)
		{
			if (state != _state)
			{
				var oldIsStarted = isStarted;
				var oldIsTimerCompleted = isTimerCompleted;
				var oldIsTimeUpProceed = isTimeUpProceed;
				var oldIsCompleteProceed = isCompleteProceed;
				var oldIsCompleted = isCompleted;

				_state = state;

				if (oldIsStarted != isStarted) RaisePropertyChanged(nameof(isStarted));
				if (oldIsTimerCompleted != isTimerCompleted) RaisePropertyChanged(nameof(isTimerCompleted));
				if (oldIsTimeUpProceed != isTimeUpProceed) RaisePropertyChanged(nameof(isTimeUpProceed));
				if (oldIsCompleteProceed != isCompleteProceed) RaisePropertyChanged(nameof(isCompleteProceed));
				if (oldIsCompleted != isCompleted) RaisePropertyChanged(nameof(isCompleted));
			}
		}

		/// <summary>
		/// Expects _timer to be non-null; each caller either checks it first or has just created
		/// it.
		/// </summary>
		private void PauseTimer()
		{
			if (!_timer.isPaused && _timer.isRunning)
			{
				_timer.Pause();
			}
		}

		#endregion
	}
}
