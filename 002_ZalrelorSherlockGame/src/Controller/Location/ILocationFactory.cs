/*
 * Declares a disposable factory for location models. It builds a location from a uid and scene
 * list or from LocationData, an info object pairing a location with localized time and an optional
 * caption, and a location collection.
 */
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Location
{
    public interface ILocationFactory : IFactory, IDisposable
    {
        ILocation CreateLocation(
            [NotNull, NotEmpty] string uid,
            [NotNull, NotEmpty] string[] scenes);

        [NotNull]
        ILocation CreateLocation([NotNull] LocationData data);

        ILocationInfo CreateLocationInfo(
            [NotNull] ILocation location,
            [NotNull] string localizedTime,
            string localizedCaption = null);

        ILocations CreateLocations();
    }
}
