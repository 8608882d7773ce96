using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Model.Gameplay;

namespace Zalrelor.Sherlock.Game.Model.Goal.ElementGoal
{
	/// <summary>
	/// Цель для элементов определенного типа.
	/// </summary>
	public class ElementGoal : Goal, IElementGoal
	{
		#region Fields.

		private readonly ElementType _elementType;

		#endregion // Fields.
		#region Constructors

		/// <summary>
		/// Создать экземпляр <see cref="ElementGoal" />.
		/// </summary>
		/// <param name="goalType">Тип цели.</param>
		/// <param name="elementType">Тип элемента.</param>
		/// <param name="count">Необходимое количество для достижения (должно быть больше 0).</param>
		/// <exception cref="InvalidEnumArgumentException">Если <paramref name="goalType" /> или <paramref name="elementType" /> имеет неподдерживаемое значение.</exception>
		/// <exception cref="ArgumentOutOfRangeException">Если <paramref name="count" /> меньше или равно нулю.</exception>
		public ElementGoal(GoalType goalType, ElementType elementType, int count) : base(goalType, count)
		{
			// The base constructor has already checked goalType and count, so an invalid type is
			// reported only after those checks pass. None is rejected like in Goal.
			if (!Enum.IsDefined(typeof(ElementType), elementType) || elementType == ElementType.None)
			{
				throw new InvalidEnumArgumentException(nameof(elementType), (int) elementType, typeof(ElementType));
			}

			this._elementType = elementType;
		}

		#endregion // Constructors
		#region Properties

		#region IElementGoal Implementation

		/// <inheritdoc />
		public ElementType elementType => _elementType;

		#endregion // IElementGoal Implementation
		#region object Overrides

		/// <inheritdoc />
		public override string ToString() => $"{nameof(ElementGoal)}{{}}";

		#endregion // object Overrides

		#endregion
	}
}
