using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.View
{
	/// <summary>
	/// Creates tasks that switch scene objects on and off and move them.
	/// </summary>
	public interface IViewController : IController
	{
		/// <summary>
		/// Создаёт задачу включения / выключения указанного игрового объекта.
		/// </summary>
		/// <param name="viewName">Идентификатор игрового объекта.</param>
		/// <param name="value">Состояние игрового объекта.</param>
		[NotNull]
		ITask<object> CreateSetActive([NotNull][NotEmpty] string viewName, bool value);

		/// <summary>
		/// Создаёт задачу установки игрового объекта в указанную точку.
		/// </summary>
		/// <param name="viewName">Идентификатор игрового объекта.</param>
		/// <param name="pointUid">Идентификатор контрольной точки.</param>
		[NotNull]
		ITask<object> CreateSetTo([NotNull][NotEmpty] string viewName, [NotNull][NotEmpty] string pointUid);

		/// <summary>
		/// Создаёт задачу перемещения игрового объекта в указанную точку.
		/// </summary>
		/// <param name="viewName">Идентификатор игрового объекта.</param>
		/// <param name="pointUid">Идентификатор контрольной точки.</param>
		/// <param name="timeSeconds">Время перемещения.</param>
		[NotNull]
		ITask<object> CreateMoveToPoint([NotNull][NotEmpty] string viewName, [NotNull][NotEmpty] string pointUid, float timeSeconds);

		/// <summary>
		/// Создаёт задачу перемещения игрового объекта в указанную позицию.
		/// </summary>
		/// <param name="viewName">Идентификатор игрового объекта.</param>
		/// <param name="position">Позиция.</param>
		/// <param name="timeSeconds">Время перемещения.</param>
		[NotNull]
		ITask<object> CreateMoveTo([NotNull][NotEmpty] string viewName, Vector3 position, float timeSeconds);
	}
}
