using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Component.Gameplay.Elements
{
    /// <summary>Представление элемента.</summary>
    public interface IGameElementView
    {
        /// <summary>
        /// Устанавливает состояние.
        /// </summary>
        /// <param name="state">Имя состояния.</param>
        void SetState(string state);

        /// <summary>
        /// Skin name must be non-null and non-empty, unlike the SetState name, which has no such
        /// annotation.
        /// </summary>
        void SetSkin([NotNull] [NotEmpty] string skinName);
    }
}
