using UnityEngine;
using Zalrelor.Sherlock.Support.Attribute;

namespace Zalrelor.Sherlock.Game.Component.Manager
{
    /// <summary>Менеджер мешей.</summary>
    public interface IMeshManager
    {
        /// <summary>
        /// Создает меш.
        /// </summary>
        /// <param name="vertices">Вертексы.</param>
        /// <param name="uv">UV-мапинг.</param>
        /// <param name="trianles">Индексы треугольнков.</param>
        /// <returns>Меш.</returns>
        Mesh Build(Vector3[] vertices, Vector2[] uv, int[] trianles);
    }
}
