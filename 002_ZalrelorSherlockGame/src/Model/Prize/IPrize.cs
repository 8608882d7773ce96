using Zalrelor.Sherlock.Game.Model.Data;

namespace Zalrelor.Sherlock.Game.Model.Prize
{
    /// <summary>
    /// Приз.
    /// </summary>
    public interface IPrize : IIconModel
    {
        /// <summary>
        /// Количество.
        /// </summary>
        uint count { get; }

        /// <summary>
        /// Тип.
        /// </summary>
        PrizeType type { get; }

        /// <summary>
        /// Id предмета (например, Id бустера).
        /// </summary>
        int itemId { get; }
    }
}
