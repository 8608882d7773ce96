using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.KitOfMovesExtended;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Moves
{
    /// <summary>
    /// Интерфейс окна покупки ходов.
    /// </summary>
    public interface IUIAddMovesWindow : IUIStoreWindow<object>
    {
        /// <summary>
        /// The buy button may be null. Setup needs a non-null product and a non-null, non-empty
        /// goal list. Its own comment calls for one goal.
        /// </summary>
        [CanBeNull]
        IUIButtonWithCost buyButton { get; }

        /// <summary>
        /// Настроить окно.
        /// </summary>
        /// <param name="goals">Цели уровня (требуется одна цель).</param>
        void Setup([NotNull] IKitOfMovesExtendedProduct product, [NotNull, NotEmpty] IReadOnlyList<IGoal> goals);
    }
}
