/*
 * Base for editor controllers that keeps the dependency injection given to DoSetup and exposes its
 * main container. DoSetup must run before the container is read or the controller is disposed,
 * because both go through the stored injection.
 */
using System;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Editor.Match3.Controller
{
    public class Match3ControllerBase : Disposable
    {
        private IDependencyInjection _dependencyInjection;

        protected IDependencyContrainer dependencyContainer
        {
            get { return _dependencyInjection.main; }
        }

        protected void DoSetup(IDependencyInjection dependencyInjection)
        {
            if (dependencyInjection == null)
            {
                throw new ArgumentNullException(nameof(dependencyInjection));
            }

            _dependencyInjection = dependencyInjection;
        }

        protected override void DoManagedDispose()
        {
            // Disposal also disposes the analytics controller resolved from the main container.
            dependencyContainer.Resolve<IAnalyticsController>().Dispose();
        }
    }
}
