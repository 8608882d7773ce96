using Zalrelor.Sherlock.Game.Model.Data;

namespace Zalrelor.Sherlock.Game.Model.Booster
{
    /// <summary>
    /// Static booster definition; which boosters count as active or passive is decided by
    /// BoosterTypeExtension.
    /// </summary>
    public class BoosterData : IData
    {
        /// <summary>
        /// Тип бустера.
        /// </summary>
        public BoosterType type { get; set; }

        /// <summary>
        /// Уровень необходимый для приобретения бусетра.
        /// </summary>
        public int availabilityLevel { get; set; }
    }
}
