/*
 * Creates location models, location infos and empty location collections, rejecting a missing id,
 * scene list or time string up front. The factory holds no state, so disposal has nothing to
 * release.
 */
using System;
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.View.Scene;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Exception;

namespace Zalrelor.Sherlock.Game.Controller.Location
{
    public class LocationFactory : Factory, ILocationFactory
    {
        #region Methods

        public ILocation CreateLocation(string uid, string[] scenes)
        {
            if (string.IsNullOrEmpty(uid)) throw new ArgumentNullOrEmptyException("uid", uid);
            if (scenes == null || scenes.Length == 0) throw new ArgumentNullOrEmptyException("scenes", scenes);

            // These checks ensure a created location always has a non-empty id and at least one
            // scene entry.
            return new Model.Location.Location(uid, scenes);
        }

        public ILocation CreateLocation(LocationData data)
        {
            if (data == null) throw new ArgumentNullException("data");

            // Only the data object is checked here; its uid and scenes then pass through the same
            // checks as the overload above.
            return CreateLocation(data.uid, data.scenes);
        }

        public ILocationInfo CreateLocationInfo(
            ILocation location,
            string localizedTime,
            string localizedCaption = null)
        {
            if (location == null) throw new ArgumentNullException("location");
            // The caption is optional and may be null; only localizedTime is required.
            if (string.IsNullOrEmpty(localizedTime)) throw new ArgumentNullOrEmptyException("localizedTime", localizedTime, localizedCaption);

            return new LocationInfo(location, localizedTime, localizedCaption);
        }

        public ILocations CreateLocations()
        {
            return new Locations();
        }

        protected override void DoManagedDispose()
        {
        }

        #endregion //methods

    }
}
