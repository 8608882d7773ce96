using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    /// <summary>
    /// Класс для завершения игры.
    /// </summary>
    public interface IGameFinisher
    {
        /// <summary>
        /// Завершает игры.
        /// </summary>
        /// <param name="game">Игра.</param>
        /// <param name="gameParams">Параметры игры.</param>
        /// <param name="handler">Обработчик завершения игры.</param>
        /// <param name="moves">Кол-во свободных ходов.</param>
        /// <param name="bonusCoins">Кол-во монет-бонусов.</param>
        /// <param name="reason">Причина.</param>
        void FinishGame(
            [NotNull] IGame game,
            [NotNull] IGameParams gameParams,
            [NotNull] IFinishGameHandler handler,
            int moves,
            int bonusCoins,
            FinishGameReason reason);
    }
}
