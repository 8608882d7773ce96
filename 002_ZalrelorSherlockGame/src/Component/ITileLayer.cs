using Zalrelor.Sherlock.Game.View;
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Component
{
    /// <summary>Слой тайлов.</summary>
    public interface ITileLayer
    {
        /// <summary>X.</summary>
        ushort x { get; }

        /// <summary>Y.</summary>
        ushort y { get; }

        /// <summary>Ширина.</summary>
        ushort width { get; }

        /// <summary>Высота.</summary>
        ushort height { get; }

        /// <summary>
        /// Изменение размера.
        /// </summary>
        /// <param name="w">Ширина.</param>
        /// <param name="h">Высота.</param>
        void Resize(ushort w, ushort h);

        /// <summary>
        /// Возвращает значение тайла.
        /// </summary>
        /// <param name="tx">Координата X.</param>
        /// <param name="ty">Координата Y.</param>
        /// <param name="index">Индекс</param>
        /// <param name="flipX">Переворот по X.</param>
        /// <param name="flipY">Переворот по Y.</param>
        void GetTileValue(int tx, int ty, out int index, out bool flipX, out bool flipY);

        /// <summary>
        /// Задаёт значени тайла.
        /// </summary>
        /// <param name="tx">Координата X.</param>
        /// <param name="ty">Координата Y.</param>
        /// <param name="index">Индекс.</param>
        /// <param name="flipX">Переворот по X.</param>
        /// <param name="flipY">Переворот по Y.</param>
        void SetTileValue(int tx, int ty, int index, bool flipX = false, bool flipY = false);
    }
}
