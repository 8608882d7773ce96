/*
 * Creates the two location tasks, handing each one the controllers captured at construction.
 * ChangeLocationTask receives this factory so it can create the SetupLocationTask step of its
 * sequence. SetupLocationTask receives only the scene view controller. The factory also keeps a
 * reference to the location controller, which in turn holds and disposes this factory; disposal
 * here only drops the references.
 */
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.Model.Settings;
using Zalrelor.Sherlock.Game.View.Scene;
using Zalrelor.Sherlock.Game.View.UI.Preloader;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.UnityCoreLib.Task;
using System;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Settings;

namespace Zalrelor.Sherlock.Game.Controller.Location
{
	public class LocationTaskFactory : Factory, ILocationTaskFactory
	{
		private ISceneViewController _sceneViewController;
		private IUIController _uiController;
		private IResourceController _resourceController;
		private ILocationController _locationController;

		public LocationTaskFactory(
			[NotNull] ISceneViewController sceneViewController,
			[NotNull] IUIController uiController,
			[NotNull] IResourceController resourceController,
			[NotNull] ILocationController locationController)
		{
			if (sceneViewController == null)
				throw new ArgumentNullException("sceneViewController");
			if (uiController == null)
				throw new ArgumentNullException("uiController");
			if (resourceController == null)
				throw new ArgumentNullException("resourceController");
			if (locationController == null)
				throw new ArgumentNullException("locationController");

			this._sceneViewController = sceneViewController;
			this._uiController = uiController;
			this._resourceController = resourceController;
			this._locationController = locationController;
		}

		public ITask<object> CreateSetupLocation()
		{
			// Every call returns a new task, and ChangeLocationTask adds one to each change
			// sequence after its scene load.
			return new SetupLocationTask(_sceneViewController);
		}

		public ITask<object> CreateChangeLocation(ILocation location, IPreloaderView preloaderView = null)
		{
			if (location == null)
				throw new ArgumentNullException("location");

			// Passing this lets the change task call CreateSetupLocation on the same factory,
			// which reuses the scene view controller captured here.
			return new ChangeLocationTask(_uiController, _resourceController, _locationController, this, location, preloaderView);
		}

		protected override void DoManagedDispose()
		{
			this._sceneViewController = null;
			this._uiController = null;
			this._resourceController = null;
			this._locationController = null;
		}
	}
}
