using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component; 
using Zalrelor.Sherlock.Game.Model.Gameplay;

namespace Zalrelor.Sherlock.Game.Model.Goal.ElementGoal
{
	/// <summary>
	/// Цель для элементов определенного цвета.
	/// </summary>
	public class ColorElementGoal : ElementGoal, IColorElementGoal
	{
		#region Fields.

		private readonly ElementColor _color;

		#endregion // Fields.
		#region Constructors

		/// <summary>
		/// Создать экземпляр <see cref="ColorElementGoal" />.
		/// </summary>
		/// <param name="goalType">Тип цели.</param>
		/// <param name="elementType">Тип элемента.</param>
		/// <param name="color">Цвет элемента.</param>
		/// <param name="count">Необходимое количество для достижения (должно быть больше 0).</param>
		/// <exception cref="InvalidEnumArgumentException">Если <paramref name="goalType" /> или <paramref name="elementType" /> имеет неподдерживаемое значение.</exception>
		/// <exception cref="ArgumentOutOfRangeException">Если <paramref name="count" /> меньше или равно нулю.</exception>
		public ColorElementGoal(GoalType goalType, ElementType elementType, ElementColor color, int count) : base(goalType, elementType, count)
		{
			// Any defined colour is accepted here, including a zero or default member if the enum
			// has one. This differs from the goal type and element type checks, which also reject
			// None.
			if (!Enum.IsDefined(typeof(ElementColor), color))
			{
				throw new InvalidEnumArgumentException(nameof(color), (int) color, typeof(ElementColor));
			}

			_color = color;
		}

		#endregion // Constructors
		#region Properties

		#region IColorElementGoal Implementation

		/// <inheritdoc />
		public ElementColor color => _color;

		#endregion // IColorElementGoal Implementation
		#region object Overrides

		/// <inheritdoc />
		public override string ToString() => $"{nameof(ColorElementGoal)}{{color={color}}}";

		#endregion // object Overrides

		#endregion
	}
}
