using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.BezierCurves
{
    /// <summary>
    ///     Кривая Безье.
    /// </summary>
    public interface IBezierCurve
    {
        /// <summary>
        ///     Начальная позиция.
        /// </summary>
        Vector3 startPosition { get; }

        /// <summary>
        ///     Конечная позиция.
        /// </summary>
        Vector3 endPosition { get; }

        /// <summary>
        /// Возвращает точку на кривой.
        /// </summary>
        /// <param name="time">Позиция на кривой в диапазоне 0..1</param>
        /// <returns>Точка на кривой.</returns>
        Vector3 GetPoint(float time);

        /// <summary>
        ///     Смещает часть точек.
        /// </summary>
        /// <param name="value">Величина смещения.</param>
        /// <param name="from">Индекс начальной точки.</param>
        void Delta(Vector3 value, int from = 0);

        /// <summary>
        ///     Масштабирует часть точек.
        /// </summary>
        /// <param name="value">Масштаб.</param>
        void Scale(Vector3 value);

        /// <summary>
        /// Задает множитель Y.
        /// </summary>
        /// <param name="dy">Множитель Y.</param>
        void DeltaYCoeff(float dy);

        /// <summary>
        /// Возвращает точку на кривой с трансформом.
        /// </summary>
        /// <param name="time">Позиция на кривой в диапазоне 0..1.</param>
        /// <returns>Точка на кривой с трансформом.</returns>
        CurvePointTransform GetPointAndRotation2D(float time);

        /// <summary>
        ///     Возвращает приблизительную длину кривой.
        /// </summary>
        /// <returns>Длина кривой.</returns>
        float GetApproximateLength();

        /// <summary>
        ///     Уничтожение.
        /// </summary>
        void Destroy();
    }
}
