/*
 * Holds a set of locations that can be counted, added to, and looked up by uid.
 */
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Location
{
    public interface ILocations : IModel, IStringRepresentable
    {
        /// <summary>
        /// Количество локаций.
        /// </summary>
        int count { get; }

        void AddLocation([NotNull] ILocation location);

        /// <summary>
        /// May return null, so callers must check the result before use.
        /// </summary>
        [CanBeNull]
        ILocation GetLocation([NotNull] string uid);
    }
}
