/*
 * Declares the lives controller, which holds the player's lives model. Setup wires it to window,
 * audio, options, time, purchase, analytics and push-notification controllers plus task and lives
 * factories. It adds or spends lives with an acquire or spend context, grants unlimited lives, and
 * builds a task showing the lives window.
 */
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.PushNotification;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Controller.Time;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Game.Model.Player.Lives;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Player.Lives
{
    public interface ILivesController : IController
    {
        IPlayerLives lives { get; set; }

        /// <summary>
        /// optionsController is the only parameter here not marked NotNull.
        /// </summary>
        void Setup(
            [NotNull] IWindowController windowController,
            [NotNull] IAudioController audioController,
            IOptionsController optionsController,
            [NotNull] ITimeController timeController,
            [NotNull] IPurchaseController purchaseController,
            [NotNull] IAnalyticsController analyticsController,
            [NotNull] IPushNotificationController pushNotificationController,
            [NotNull] ILivesTaskFactory livesTaskFactory,
            [NotNull] ILivesFactory livesFactory);

        void AddLives(int count, ItemAcquireContext context);

        void SpendLives(int count, ItemSpendContext context);

        /// <summary>
        /// Unlimited lives are granted up to an absolute DateTime, not for a duration.
        /// </summary>
        void SetUnlimited(DateTime until, ItemAcquireContext context);

        /// <summary>
        /// Создать задачу на отображение окна жизней.
        /// </summary>
        /// <returns>
        /// Задача.
        /// </returns>
        [NotNull]
        ITask<object> CreateShowWindow();
    }
}
