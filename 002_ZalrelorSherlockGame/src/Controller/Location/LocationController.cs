/*
 * Keeps the set of known locations and the current location, and creates location change tasks
 * through the task factory. Setup must run first: it stores both factories and builds the
 * locations collection, which InitLocations fills and GetLocation searches. Disposal disposes the
 * two factories, the collection and the current location.
 */
using System;
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.View.Scene;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.View.UI.Preloader;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Exception;

namespace Zalrelor.Sherlock.Game.Controller.Location
{
    public class LocationController : Controller, ILocationController
    {
        [DisposeMode(DisposeModeType.Required)]
        private ILocationTaskFactory _locationTaskFactory;
        [DisposeMode(DisposeModeType.Required)]
        private ILocationFactory _locationFactory;

        [DisposeMode(DisposeModeType.Required)]
        private ILocations _locations;

        /// <summary>
        /// ChangeLocationTask writes this when a change completes without error; it stays null
        /// until something sets it.
        /// </summary>
        public ILocation currentLocation { get; set; }

        public ILocations locations { get { return _locations; } }

        protected override LogSection defaultLogSection { get { return LogSection.Location; } }

        #region methods
        public void Setup(
            ILocationTaskFactory locationTaskFactory,
            ILocationFactory locationFactory)
        {
            if (locationTaskFactory == null)
                throw new ArgumentNullException("locationTaskFactory");
            if (locationFactory == null)
                throw new ArgumentNullException("locationFactory");

            _locationTaskFactory = locationTaskFactory;
            _locationFactory = locationFactory;
            // Creates the collection that InitLocations fills and GetLocation reads, so those
            // methods need Setup to have run first.
            _locations = locationFactory.CreateLocations();

            SetupComplete();
        }

        /// <summary>
        /// Инициализация поддерживаемых локаций.
        /// </summary>
        /// <param name="list"></param>
        public void InitLocations(ILocation[] list)
        {
            // A null or empty array is rejected before anything is disposed, so the existing
            // collection is left untouched.
            if (list == null || list.Length == 0) throw new ArgumentNullOrEmptyException("list", list);

            _locations.Dispose();

            // After the collection's Dispose call, every entry is added to the same instance in
            // array order through AddLocation; the collection decides what happens to duplicates.
            for (int i = 0, len = list.Length; i < len; i++)
            {
                var location = list[i];
                _locations.AddLocation(location);
            }
        }

        /// <summary>
        /// Создать переход на локацию.
        /// </summary>
        /// <param name="location"></param>
        /// <param name="preloaderView"></param>
        public ITask<object> CreateChangeLocation(ILocation location, IPreloaderView preloaderView = null)
        {
            if (location == null)
                throw new ArgumentNullException("location");

            // This only builds the task; nothing changes until the caller executes it, and that
            // task sets currentLocation on success.
            return _locationTaskFactory.CreateChangeLocation(location, preloaderView);
        }

        /// <summary>
        /// Получить локацию по идентификатору.
        /// </summary>
        /// <param name="locationUid"></param>
        /// <returns></returns>
        public ILocation GetLocation(string locationUid)
        {
            if (string.IsNullOrEmpty(locationUid)) throw new ArgumentNullOrEmptyException("locationUid", locationUid);

            // Null or empty ids throw before the lookup; what an unknown id returns depends on the
            // ILocations implementation.
            return _locations.GetLocation(locationUid);
        }

        protected override void DoManagedDispose()
        {
            _locationTaskFactory?.Dispose();
            _locationTaskFactory = null;
            _locationFactory?.Dispose();
            _locationFactory = null;
            _locations?.Dispose();
            _locations = null;
            // The current location is disposed here too, so the controller owns it along with the
            // factories and the collection.
            currentLocation?.Dispose();
            currentLocation = null;
        }

        #endregion
    }
}
