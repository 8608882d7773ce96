/*
 * Start-level window contract whose result type is StartLevelWindowCloseData. Callers assign
 * renderer factories for boosters and goals. They then call Setup with the passive boosters,
 * goals, a booster context, the level number and a StartLevelWindowState mode. The window also
 * exposes a replay sound and its animation components.
 */
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Gameplay;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Level
{
    /// <summary>
    /// Интерфейс окна запуска уровня.
    /// </summary>
    public interface IUIStartLevelWindow : IUIWindow<StartLevelWindowCloseData>
    {
        /// <summary>
        /// Renders each passive booster inventory item, keyed by BoosterType and carrying its
        /// IBoosterProduct.
        /// </summary>
        IDataRendererFactory<IInventoryItem<BoosterType, IBoosterProduct>> boosterRendererFactory { set; }

        IDataRendererFactory<IGoal> goalRendererFactory { set; }

        /// <summary>
        /// Звук для кнопки повтора.
        /// </summary>
        SoundEffect replaySound { get; }

        IStartLevelWindowAnimationComponents animationComponents { get; }

        /// <summary>
        /// levelNum and mode are value types, so they carry no NotNull mark.
        /// </summary>
        void Setup([NotNull] IModelList<IInventoryItem<BoosterType, IBoosterProduct>> passiveBoosters, [NotNull] IModelList<IGoal> goals,
            [NotNull] IBoosterContext context, int levelNum, StartLevelWindowState mode);
    }
}
