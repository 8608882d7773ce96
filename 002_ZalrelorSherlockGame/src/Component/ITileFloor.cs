using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Component
{
    /// <summary>Пол.</summary>
    public interface ITileFloor : IDisposableEntityBehaviour
    {
        /// <summary>Мир тайлов.</summary>
        [CanBeNull]
        IIsoWorld isoWorld { get; }

        /// <summary>Слои тайлов.</summary>
        ITileLayer[] layers { get; set; }
        
        /// <summary>
        /// Возвращает перечень спрайтов, которые этот пол должен скрыть.
        /// </summary>
        [CanBeNull]
        IReadOnlyList<ISprite> sprites { get; }
    }
}
