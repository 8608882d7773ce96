using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.AccumulativeBonus
{
    /// <summary>
    /// Накопительный бонус.
    /// </summary>
    public interface IAccumulativeBonus : IBindableModel, IIconModel
    {
        /// <summary>
        /// Тип бустера.
        /// </summary>
        AccumulativeBonusType type { get; }
        /// <summary>
        /// Состояние прогресса (0..1).
        /// </summary>
        float progress { get; }

        /// <summary>
        /// Добавить молнию.
        /// </summary>
        void AddLightning(int count);

        /// <summary>
        /// Попытаться активировать.
        /// </summary>
        bool TryActivate();
    }
}
