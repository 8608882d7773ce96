using System;
using Zalrelor.Sherlock.Game.View.Animation.Spine;
using Zalrelor.Sherlock.Game.Component.BezierCurves;
using JetBrains.Annotations;
using UnityEngine;
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Game.Util;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
	/// <summary>
	/// Утилиты для фабрики анимаций.
	/// </summary>
	public static class GameplayAnimationFactoryUtil
	{
		/// <summary>
		/// Возвращает кривую анимации перемещения шкатулки.
		/// Корректирует координаты кривой в соответствии с параметрами анимации.
		/// </summary>
		/// <param name="templateProvider">Поставщик шаблонов объектов.</param>
		/// <param name="fromViewPosition">Начальная позиция анимируемого объекта.</param>
		/// <param name="toViewPosition">Конечная позиция анимируемого объекта.</param>
		[CanBeNull]
		public static IBezierCurve GetCasketReplaceCurve(
			[NotNull] this IGameTemplateProvider templateProvider,
			Vector3 fromViewPosition,
			Vector3 toViewPosition)
		{
			if (templateProvider == null)
			{
				throw new ArgumentNullException(nameof(templateProvider));
			}

			// The template curve is picked by the direction from start to end, and then stretched
			// to fit the actual distance.
			var angle = GeometryUtil.GetAngleXY(fromViewPosition, toViewPosition);
			var result = templateProvider.GetCasketCurve(angle);
			if (result != null)
			{
				//Корректируем очертания кривой
				var storedXDiff = result.endPosition.x - result.startPosition.x;
				var xDiff = toViewPosition.x - fromViewPosition.x;
				var storedYDiff = result.endPosition.y - result.startPosition.y;
				var yDiff = toViewPosition.y - fromViewPosition.y;

				// A near-zero span on either side would make the ratio divide by zero or collapse
				// the curve, so the scale on that axis is left at 1.
				if (Math.Abs(yDiff) < 0.0001f || Math.Abs(storedYDiff) < 0.0001f)
				{
					storedYDiff = 1.0f;
					yDiff = 1.0f;
				}

				if (Math.Abs(xDiff) < 0.0001f || Math.Abs(storedXDiff) < 0.0001f)
				{
					storedXDiff = 1.0f;
					xDiff = 1.0f;
				}

				// Example: the template spans 2 on X and the move spans 6, so wRatio is 3; a
				// negative span mirrors the curve.
				var wRatio = xDiff / storedXDiff;
				var hRatio = yDiff / storedYDiff;

				//Трансформируем
				result.Scale(new Vector3(wRatio, hRatio));
				// The curve is scaled first and then moved to the start position, so the scaling
				// is not applied to the offset.
				result.Delta(fromViewPosition, 0);

				return result;
			}

			return null;
		}
	}
}
