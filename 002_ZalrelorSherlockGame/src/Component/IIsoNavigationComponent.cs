using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Model.Data.Navigation;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component
{
    /// <summary>Компонент навигации.</summary>
    public interface IIsoNavigationComponent : IDisposableEntityBehaviour
    {
        /// <summary>Делитель.</summary>
        int divider { get; }

        /// <summary>Включено?</summary>
        bool enabled { get; set; }

        /// <summary>
        /// Возвращает путь из точки from в точку to.
        /// </summary>
        /// <param name="from">Исходная точка.</param>
        /// <param name="to">Конечная точка.</param>
        /// <returns>Путь.</returns>
        [CanBeNull]
        LinkedList<PathNodeData> GetPath(Vector2 from, Vector2 to);
    }
}
