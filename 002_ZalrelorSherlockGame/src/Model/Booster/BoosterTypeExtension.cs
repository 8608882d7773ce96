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
        /// Only Hammer and Explosive, which the player applies to a cell during the level, are
        /// active; every other type, including None, is not.
        /// </summary>
        public static bool IsActive(this BoosterType type)
        {
            switch (type)
            {
                case BoosterType.Hammer:
                case BoosterType.Explosive:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Only Moves, Rainbow and Bombs, chosen before the level starts, are passive; a type can be
        /// neither active nor passive.
        /// </summary>
        public static bool IsPassive(this BoosterType type)
        {
            switch (type)
            {
                case BoosterType.Moves:
                case BoosterType.Rainbow:
                case BoosterType.Bombs:
                    return true;
            }

            return false;
        }
    }
}
