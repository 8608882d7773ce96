#nullable disable

using Zalrelor.Sherlock.Game.View.Camera;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Cover
{
    /// <summary>
    /// Затенение элемента UI
    /// </summary>
    public interface IFillCover : IBehaviour, System.IDisposable
    {
        /// <summary>
        /// Настройка.
        /// </summary>
        /// <param name="uiCamera">Камера, с которой рендерится UI.</param>
        void Setup([NotNull] ICameraDisplay uiCamera);

        /// <summary>
        /// Очистить все вырезы
        /// </summary>
        void Clear();

        /// <summary>
        /// Установить вырез по прямоугольнику
        /// </summary>
        /// <param name="value">Прямоугольник отверстия в затенении</param>
        /// <param name="cornerRadius">Радиус закруглений (-1 - не закруглять).</param>
        void AddHole(UnityEngine.Rect value, float cornerRadius = -1f);
        
        /// <summary>
        /// Установить вырез по прямоугольнику
        /// </summary>
        /// <param name="value">Прямоугольник отверстия в затенении</param>
        /// <param name="blocksRaycasts">Будет ли вырез перекрывать взаимодействия с другими объектами.</param>
        /// <param name="cornerRadius">Радиус закруглений (-1 - не закруглять).</param>
        void AddHole(UnityEngine.Rect value, bool blocksRaycasts, float cornerRadius = -1f);

        /// <summary>
        /// Находится ли точка экрана на вырезе.
        /// </summary>
        /// <param name="screenPoint">Точка экрана.</param>
        /// <returns>Находится ли точка на вырезе.</returns>
        bool IsPointerOnHole(UnityEngine.Vector2 screenPoint);
    }
}
