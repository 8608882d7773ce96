/*
 * Contract for the window that finishes a mission action timer early. Setup takes the mission
 * action, the speed-up product and a character sprite resource, and a buy button shows the cost.
 */
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.Model.SpeedUpActionTimer;
using Zalrelor.Sherlock.Game.View.UI.Button;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Mission
{
    /// <summary>
    /// Интерфейс окна досрочного завершения таймера.
    /// </summary>
    public interface IUIActionTimerCompleteWindow : IUIStoreWindow<object>
    {
        /// <summary>
        /// May be null, so check it before binding.
        /// </summary>
        [CanBeNull]
        IUIButtonWithCost buyButton { get; }

        void Setup([NotNull] IMissionAction missionAction, [NotNull] ISpeedUpActionTimerProduct speedUpActionTimerProduct,
            [NotNull] IResource<ISprite> characterImage);
    }
}
