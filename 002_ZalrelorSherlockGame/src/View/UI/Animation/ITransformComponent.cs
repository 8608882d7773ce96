using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Animation
{
	/// <summary>
	/// Пользовательский интерфейс, обладающий методами трансформа.
	/// </summary>
	public interface ITransformComponent : IUIComponent, IAlphaObject, IScaleObject, ISizeObject
	{
		/// <summary>
		/// Rotation angle of the component.
		/// </summary>
		float rotationAngle { get; set; }
		Vector3 worldPosition { get; set; }

		/// <summary>
		/// Перевести координаты точки в мировое пространство.
		/// </summary>
		/// <param name="point">Точка.</param>
		Vector3 PointToWorldSpace(Vector3 point);
	}
}
