namespace Zalrelor.Sherlock.Game.Model.Options
{
    /// <summary>
    /// Игровые параметры.
    /// </summary>
    public interface IGameplayOptions
    {
        /// <summary>
        /// Количество ходов, добавляемое пассивным бустером.
        /// </summary>
        int passiveBoosterMovesCount { get; }

        /// <summary>
        /// Количество бомб, производимых пассивным бустером.
        /// </summary>
        int passiveBoosterBombsCount { get; }

        /// <summary>
        /// Накопительный бонус, начисляемый за ход.
        /// </summary>
        int accumulativeBonusMovesCount { get; }

        /// <summary>
        /// Задержка перед показом подсказки, мсек.
        /// </summary>
        int hintDelayMilliseconds { get; }
    }
}
