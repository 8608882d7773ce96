using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Player.Inventory;
using Zalrelor.Sherlock.Game.Controller.Player.Lives;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Player
{
    /// <summary>
    /// Owns the current player, whose stars and coins change only through these calls.
    /// </summary>
    public interface IPlayerController : IController
    {
        IPlayer current { get; }

        /// <summary>
        /// Stars, coins and rating changes go through the lives, inventory, analytics, audio and
        /// game service collaborators passed here.
        /// </summary>
        void Setup(
            [NotNull] ILivesController livesController,
            [NotNull] IInventoryController inventoryController,
            [NotNull] IAnalyticsController analyticsController,
            [NotNull] IAudioController audioController,
            [NotNull] IPlayerFactory factory,
            [NotNull] IGameService gameService);

        /// <summary>
        /// Потратить подсказки.
        /// </summary>
        /// <param name="count">Количество "звёздочек".</param>
        /// <param name="context">Контекст расхода подсказок.</param>
        void SpendStars(int count, ItemSpendContext context);

        /// <summary>
        /// Добавить подсказки.
        /// </summary>
        /// <param name="count">Количество "звёздочек".</param>
        /// <param name="context">Контекст поступления подсказок.</param>
        void AddStars(int count, ItemAcquireContext context);
         
        /// <summary>
        /// Потратить монеты.
        /// </summary>
        /// <param name="count">Количество монет.</param>
        /// <param name="context">Контекст расхода монет.</param>
        void SpendCoins(int count, ItemSpendContext context);

        /// <summary>
        /// Добавить монеты.
        /// </summary>
        /// <param name="count">Количество монет.</param>
        /// <param name="context">Контекст поступления монет.</param>
        void AddCoins(int count, ItemAcquireContext context);

        /// <summary>
        /// Оценить игру.
        /// </summary>
        /// <param name="rate">Оценка.</param>
        void AppRate(int rate);
    }
}
