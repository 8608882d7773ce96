using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.View.Component.Data;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Gameplay
{
    /// <summary>
    /// Контекст выбранных бустеров перед матчем.
    /// </summary>
    public interface IBoosterContext : ITriggerContext<IInventoryItem<BoosterType, IBoosterProduct>>, IDataContext
    {
        /// <summary>
        /// Какие бустеры запущены.
        /// </summary>
        /// <returns>Выбранные бустеры.</returns>
        [CanBeNull]
        IList<BoosterType> GetSelectedBoosters();
    }
}
