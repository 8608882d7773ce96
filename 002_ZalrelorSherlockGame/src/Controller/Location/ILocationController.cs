/*
 * Declares the controller holding the known locations and the current one. Setup gives it task and
 * location factories. It produces a task that switches to another location and can optionally
 * report through a preloader view.
 */
using Zalrelor.Sherlock.Game.Controller.Location;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.View.UI.Preloader;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Location
{
    public interface ILocationController : IController
    {
        [CanBeNull]
        ILocation currentLocation { get; set; }

        ILocations locations { get; }

        void Setup(
            [NotNull] ILocationTaskFactory locationTaskFactory,
            [NotNull] ILocationFactory locationFactory);

        [NotNull]
        ITask<object> CreateChangeLocation([NotNull] ILocation location, IPreloaderView preloaderView = null);

        void InitLocations(ILocation[] locations);

        [CanBeNull]
        ILocation GetLocation([NotNull] string locationUid);
    }
}
