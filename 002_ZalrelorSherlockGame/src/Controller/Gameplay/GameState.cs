namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public enum GameState
    {
        /// <summary>
        /// Numeric values are explicit, so reordering members keeps their values. Changing a number
        /// alters any value stored or compared as an int.
        /// </summary>
        None = 0,

        /// <summary>
        /// Создание игрового поля.
        /// </summary>
        Starting = 1,

        /// <summary>
        /// Ожидает начала игры.
        /// </summary>
        Ready = 2,

        /// <summary>
        /// Активируются пассивные бустеры.
        /// </summary>
        PassiveBoosters = 3,

        /// <summary>
        /// Игра началась и продолжается.
        /// </summary>
        Playing = 4,

        /// <summary>
        /// Выполняется активация/отмена бустера.
        /// </summary>
        BoosterActivating = 5,

        /// <summary>
        /// Exhausted available moves
        /// </summary>
        OutOfMoves = 6,

        /// <summary>
        /// Выполнены всего задания.
        /// </summary>
        GoalsCompleted = 7,

        /// <summary>
        /// Активация бонуса.
        /// </summary>
        BonusActivation = 8,

        /// <summary>
        /// Игра окончена.
        /// </summary>
        Finished = 9,

        /// <summary>
        /// Игра окончена с проигрышем.
        /// </summary>
        Failed = 10,

        /// <summary>
        /// Игрок покидает игру.
        /// </summary>
        Leave = 11 
    }
}
