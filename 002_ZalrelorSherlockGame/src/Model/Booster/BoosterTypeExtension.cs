using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Booster
{
    /// <summary>
    /// Расширения для <see cref="BoosterType" />.
    /// </summary>
    public static class BoosterTypeExtension
    {
        /// <summary>
        /// Only DoubleCoin and Magnifying are active; every other type, including None, is not.
        /// </summary>
        public static bool IsActive(this BoosterType type)
        {
            switch (type)
            {
                case BoosterType.DoubleCoin:
                case BoosterType.Magnifying:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Only the passive variants count; a type can be neither active nor passive.
        /// </summary>
        public static bool IsPassive(this BoosterType type)
        {
            switch (type)
            {
                case BoosterType.DoubleCoinPassive:
                case BoosterType.MagnifyingPassive:
                    return true;
            }

            return false;
        }
    }
}
