/*
 * Runs a switch to a new location as a task. It fails at once when the location lists no scenes.
 * Otherwise it may show a preloader and executes a child sequence that loads the scene, sets up
 * the location and runs the UI translate task. When the task completes without error, the location
 * controller's currentLocation becomes the new location. If a preloader was given, it is hidden on
 * completion whether or not there was an error, and disposal releases the owned sequence and drops
 * every reference.
 */
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.View.Scene;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.Sherlock.Game.View.UI.Preloader;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Task;
using System;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;

namespace Zalrelor.Sherlock.Game.Controller.Location
{
	public class ChangeLocationTask : TaskBase
	{
		private IUIController _uiController;
		private IResourceController _resourceController;
		private ILocationController _locationController;
		private ILocationTaskFactory _locationTaskFactory;

        private ILocation _location;
        private IPreloaderView _preloaderView;

        [DisposeMode(DisposeModeType.Required)]
        private TaskSequence _sequence;

		public ChangeLocationTask(
			[NotNull] IUIController uiController,
			[NotNull] IResourceController resourceController,
			[NotNull] ILocationController locationController,
			[NotNull] ILocationTaskFactory locationTaskFactory,
            [NotNull] ILocation location,
            IPreloaderView preloaderView = null)
		{
			if (uiController == null)
				throw new ArgumentNullException("uiController");
			if (resourceController == null)
				throw new ArgumentNullException("resourceController");
			if (locationController == null)
				throw new ArgumentNullException("locationController");
			if (locationTaskFactory == null)
				throw new ArgumentNullException("locationTaskFactory");
			if (location == null)
				throw new ArgumentNullException("location");

			this._uiController = uiController;
			this._resourceController = resourceController;
			this._locationController = locationController;
			this._locationTaskFactory = locationTaskFactory;
            this._location = location;
            // A null preloaderView is allowed; both the show in DoExecute and the hide in
            // OnComplete are then skipped.
            this._preloaderView = preloaderView;
		}

		#region properties

		protected override string errorDomain { get { return LocationErrorCode.domain; } }

		protected override LogSection defaultLogSection { get { return LogSection.Location; } }

        #endregion

        #region methods
        protected override void DoExecute()
		{
			var count = _location.scenes.Length;
			if (count == 0)
			{
                // The error carries the location domain, SCENES_NOT_DEFINED and a localized
                // message from Lang. Returning here means no preloader is shown and no sequence is
                // built.
                Fail(new Error(LocationErrorCode.domain,
                    LocationErrorCode.SCENES_NOT_DEFINED,
                    "Empty scenes list for location",
                    Lang.locationErrorScenesNotDefinedMsg.ToString()));
                
				return;
			}

            if (_preloaderView != null)
                _uiController.ShowPreloader(_preloaderView, this, nameof(ChangeLocationTask) + "#" + nameof(DoExecute));

			// Загрузка локации.
			_sequence = new TaskSequence();

            // Пока только одна сцена на локацию
			if (count > 1)
                throw new NotImplementedException("Загрузка нескольких сцен для локации не реализована");

            for (var i = 0; i < count; ++i)
            {
                _sequence.Add(_resourceController.CreateLoadScene(_location.scenes[i++]));
            }

			// Steps are added in this order: the scene load, then SetupLocationTask (which calls
			// InitScene on the scene view controller), then the UI translate task.
			_sequence.Add(_locationTaskFactory.CreateSetupLocation());
			_sequence.Add(_uiController.CreateTranslate());

			// The sequence stays referenced in _sequence so that DoManagedDispose can dispose it
			// later.
			ExecuteChildTaskAndComplete(_sequence);
		}

        protected override void DoInterrupt()
        {
        }

        protected override void OnComplete()
        {
            base.OnComplete();

            // currentLocation changes only on success, so a change that ends with an error leaves
            // the previous location current.
            if (result.error == null)
            {
                _locationController.currentLocation = _location;
            }

            if (_preloaderView != null)
                _uiController.HidePreloader(_preloaderView, this, nameof(ChangeLocationTask) + "#" + nameof(OnComplete), true);
        }

        protected override void DoManagedDispose()
        {
            // The sequence is still null if DoExecute returned early or never ran, hence the
            // null-conditional call.
            _sequence?.Dispose();
            _sequence = null;
            _uiController = null;
            _resourceController = null;
            _locationTaskFactory = null;
            _locationController = null;
            _location = null;
            _preloaderView = null;
        }

        #endregion
    }
}
