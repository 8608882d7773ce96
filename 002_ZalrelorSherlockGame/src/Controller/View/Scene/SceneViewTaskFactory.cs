/*
 * Creates tasks that act on scene views by name. Activation and set-to-point tasks are built
 * directly with the scene view controller held here, while the two movement tasks are resolved
 * through dependency injection and then set up. Only CreateSetActive checks its arguments.
 */
using System;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.View.Scene
{
    public class SceneViewTaskFactory : FactoryByDependencyInjection, ISceneViewTaskFactory
    {
        private ISceneViewController _sceneViewController;

        public SceneViewTaskFactory([NotNull] ISceneViewController sceneViewController,
            [NotNull] IDependencyInjection dependencyInjection) : base(dependencyInjection)
        {
            if (sceneViewController == null)
                throw new System.ArgumentNullException(nameof(sceneViewController));

            _sceneViewController = sceneViewController;
        }

        #region ISceneViewTaskFactory implementation


        public ITask<object> CreateSetActive(string viewName, bool value)
        {
            // A null or empty view name throws before any task is made.
            if (string.IsNullOrEmpty(viewName))
                throw new UnityCoreLib.Core.Exception.ArgumentNullOrEmptyException(nameof(viewName), viewName);

            return new SetViewActiveTask(_sceneViewController, viewName, value);
        }

        public ITask<object> CreateSetTo(string viewName, string pointUid)
        {
            return new SetIsoViewToTask(_sceneViewController, viewName, pointUid);
        }

        public ITask<object> CreateMoveToPoint(string viewName, string pointUid, float timeSeconds = 0)
        {
            // timeSeconds defaults to 0 and is passed to Setup unchanged, as in CreateMoveTo.
            var t = Resolve<ViewMoveToAnotherViewTask>();
            t.Setup(viewName, pointUid, timeSeconds);
            return t;
        }

        public ITask<object> CreateMoveTo(string viewName, UnityEngine.Vector3 position, float timeSeconds = 0)
        {
            var t = Resolve<ViewMoveToTask>();
            // Setup takes the position first and the view name second, the reverse of this
            // method's parameter order.
            t.Setup(position, viewName, timeSeconds);
            return t;
        }

		#endregion

		protected override void DoManagedDispose()
		{
            _sceneViewController = null;
		}
	}
}
