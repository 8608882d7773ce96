using System;
using UnityEngine;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.View.Tutorial;

namespace Zalrelor.Sherlock.Game.View.UI.Gameplay
{
    /// <summary>
    /// Представление бустера в игре.
    /// </summary>
    public interface IBoosterView :
        IDataRenderer<IInventoryItem<BoosterType, IBoosterProduct>, IBoosterContext>,
        ITutorialTargetObject
    {
        /// <summary>
        /// Данные инвентаря, которые представляет вью.
        /// </summary>
        new IInventoryItem<BoosterType, IBoosterProduct> source { get; set; }

        /// <summary>
        /// Получить область, которую нужно выделить в обучении.
        /// </summary>
        /// <returns>Область окна в координатах UI-камеры слоя Interaction.</returns>
        Rect GetHighlightRect();
    }

    /// <summary>
    /// Bit flags, so a view can be in several states at once, for example Available | Selected. Bit
    /// values are not in declaration order: Empty is 1 &lt;&lt; 1, declared last, so keep existing
    /// values when adding members.
    /// </summary>
    [Flags]
    public enum UIBoosterViewState
    {
        /// <summary>
        /// Состояние не задано.
        /// </summary>
        None = 0,

        /// <summary>
        /// Бустер доступен (есть в инвентаре и включен настройками).
        /// </summary>
        Available = 1 << 0,

        /// <summary>
        /// Бустер заблокирован настройками.
        /// </summary>
        Unavailable = 1 << 2,

        /// <summary>
        /// Бустер выбран (и будет применен 
        /// к матчу при его начале вне зависимости от доступности).
        /// </summary>
        Selected = 1 << 3,

        /// <summary>
        /// Бустера нет в инвентаре.
        /// </summary>
        Empty = 1 << 1,
    }
}
