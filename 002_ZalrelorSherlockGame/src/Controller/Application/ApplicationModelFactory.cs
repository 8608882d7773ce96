/*
 * Builds the application model and its two dependency bundles from the main dependency-injection
 * container. CreateManagers and CreateServices each resolve a fixed set of interfaces from that
 * container and store them in a fresh Managers or Services object. CreateApplication then wraps
 * those two bundles in a new Application. Callers therefore build both bundles before
 * CreateApplication. The bundle methods cannot be used after disposal, which drops the container
 * reference.
 */
using System;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Tween;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Model.Application;
using Zalrelor.Sherlock.Game.Service.EndPoint.Auth;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.Sherlock.Game.Service.EndPoint.Info;
using Zalrelor.Sherlock.Game.Service.EndPoint.Purchase;
using Zalrelor.Sherlock.Game.Service.EndPoint.Shop;

namespace Zalrelor.Sherlock.Game.Controller.Application
{
    public class ApplicationModelFactory : Factory, IApplicationModelFactory
    {
        private IDependencyInjection _dependencyInjection;

        #region Constructors

        public ApplicationModelFactory(IDependencyInjection dependencyInjection)
        {
            // The container is required up front because both bundle methods dereference it
            // without a null check.
            if (dependencyInjection == null)
                throw new ArgumentNullException(nameof(dependencyInjection));

            _dependencyInjection = dependencyInjection;
        }

        #endregion

        #region Methods

        public IApplication CreateApplication(IManagers managers, IServices services)
        {
            if (managers == null)
                throw new ArgumentNullException(nameof(managers));
            if (services == null)
                throw new ArgumentNullException(nameof(services));

            return new Model.Application.Application(managers, services);
        }

        public IManagers CreateManagers()
        {
            // Each call resolves from the main container, so whether repeated calls share
            // instances depends on how these interfaces are registered there.
            var c = _dependencyInjection.main;

            var managers = new Managers();

            managers.SetResourceManager(c.Resolve<IResourceManager>());
            managers.SetSceneManager(c.Resolve<ISceneManager>());
            managers.SetWebRequestManager(c.Resolve<IWebRequestManager>());
            managers.SetAsyncManager(c.Resolve<IAsyncManager>());
            managers.SetDirectoryManager(c.Resolve<IDirectoryManager>());
            managers.SetObjectManager(c.Resolve<IObjectManager>());
            managers.SetEngineTimeManager(c.Resolve<IEngineTimeManager>());

            // The tween manager is the only one initialized here, and that happens before it is
            // stored, so the bundle hands it out ready to use.
            var tweenManager = c.Resolve<ITweenManager>();
            tweenManager.Initialize();
            managers.SetTweenManager(tweenManager);

            managers.SetSkeletonAnimationManager(c.Resolve<IGameplayAnimationManager>());
            managers.SetJsonManager(c.Resolve<ISerializationManager>());

            return managers;
        }

        public IServices CreateServices()
        {
            var c = _dependencyInjection.main;

            var services = new Services();

            // The purchase service is resolved before the others, so it is constructed first even
            // though it is stored fourth.
            var purchaseService = c.Resolve<IPurchaseService>();
            services.SetAuth(c.Resolve<IAuthService>());
            services.SetInfo(c.Resolve<IInfoService>());
            services.SetShopService(c.Resolve<IShopService>());
            services.SetPurchaseService(purchaseService);
            services.SetGameService(c.Resolve<IGameService>());

            return services;
        }

        protected override void DoManagedDispose()
        {
            // Only the container reference is released; bundles already handed out keep their
            // resolved objects.
            _dependencyInjection = null;
        }

        #endregion
    }
}
