/*
 * Declares a disposable factory of location tasks: one sets up locations, and one changes to a
 * given location with an optional preloader view.
 */
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.View.UI.Preloader;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Location
{
    public interface ILocationTaskFactory : IFactory, IDisposable
    {
        [NotNull]
        ITask<object> CreateSetupLocation();

        [NotNull]
        ITask<object> CreateChangeLocation([NotNull] ILocation location, IPreloaderView preloaderView = null);
    }
}
