/*
 * Tracks progress toward one level goal. The required count is fixed at construction, and
 * countRemaining starts at that count and is lowered from outside through its setter. The
 * countRemaining and iconRes setters each raise a change notification for that property only.
 * isCompleted is worked out from countRemaining on every read.
 */
using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Resources;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Goal
{
	/// <summary>
	/// Цель.
	/// </summary>
	public class Goal : Model, IGoal
	{
		#region Fields.

		private readonly GoalType _goalType;
		private int _countRemaining;
		private readonly int _countTotal;
		/// <summary>
		/// Null until it is set through iconRes after construction, and released again on dispose.
		/// </summary>
		private IResource<ISprite> _iconRes;

		#endregion // Fields.
		#region Constructors

		/// <summary>
		/// Создать экземпляр <see cref="Goal" />.
		/// </summary>
		/// <param name="goalType">Тип цели.</param>
		/// <param name="count">Необходимое количество для достижения (должно быть больше 0).</param>
		/// <exception cref="InvalidEnumArgumentException">Если <paramref name="goalType" /> имеет неподдерживаемое значение.</exception>
		/// <exception cref="ArgumentOutOfRangeException">Если <paramref name="count" /> меньше или равно нулю.</exception>
		public Goal(GoalType goalType, int count)
		{
			if (!Enum.IsDefined(typeof(GoalType), goalType) || goalType == GoalType.None)
			{
				throw new InvalidEnumArgumentException(nameof(goalType), (int) goalType, typeof(GoalType));
			}

			// A zero or negative count would make isCompleted true from the start, so it is
			// rejected.
			if (count <= 0)
			{
				throw new ArgumentOutOfRangeException(nameof(count));
			}

			_goalType = goalType;
			this._countRemaining = count;
			this._countTotal = count;
		}

		#endregion // Constructors
		#region Properties

		#region IGoal Implementation

		/// <inheritdoc />
		public GoalType goalType => _goalType;

		/// <summary>
		/// Оставшееся количество.
		/// </summary>
		public int countRemaining
		{
			get => _countRemaining;
			set
			{
				// There is no range check, so the value can go below zero, and isCompleted is true
				// for any value at or below 0. For example, with a total of 5 and remaining set to
				// -2 the goal reports completed. Only countRemaining is announced here, so
				// listeners of isCompleted must re-read it on this notification.
				_countRemaining = value;
				RaisePropertyChanged(nameof(countRemaining));
			}
		}

		/// <inheritdoc />
		public int countTotal => _countTotal;

		/// <inheritdoc />
		public bool isCompleted => _countRemaining <= 0;

		#endregion // IGoal Implementation
		#region IIconModel Implementation

		/// <inheritdoc />
		public IResource<ISprite> iconRes
		{
			get => _iconRes;
			set
			{
				_iconRes = value;
				RaisePropertyChanged(nameof(iconRes));
			}
		}

		#endregion // IIconModel Implementation
		#region object Overrides

		/// <inheritdoc />
		public override string ToString() => $"{nameof(Goal)}{{goalType={goalType}}}";

		#endregion // object Overrides

		#endregion
		#region HasDataModel Overrides

		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
			// goalType and both counts stay readable after dispose; only the icon reference is
			// released.
			_iconRes = null;
		}

		#endregion // HasDataModel Overrides
	}
}
