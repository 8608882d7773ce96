/*
 * Base for factories with a setup flag, an overridable Initialize step and logging tagged with the
 * concrete type name, plus a derived base that resolves its products from a dependency container.
 * SetupComplete runs Initialize before marking the factory ready, and CheckIsSetupCompleted lets
 * product-creating methods insist on that order. The container reference is dropped when disposal
 * begins, so Resolve works only during the factory's live lifetime.
 */
using System;
using System.Runtime.CompilerServices;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core;
using Logger = Zalrelor.UnityCoreLib.Core.Logger.ULog;

namespace Zalrelor.Sherlock.Game.Controller
{
    public abstract class Factory : Disposable, IFactory
    {
        private bool _setupCompleted;

        private string _callerTypeName;
        /// <summary>
        /// Computed once from GetType, so log lines name the concrete factory.
        /// </summary>
        private string callerTypeName => _callerTypeName ?? (_callerTypeName = GetType().Name); 
        
        /// <summary>
        /// With the default checkSetup of true, a second call throws. With false, a repeated call
        /// runs Initialize again instead of throwing.
        /// </summary>
        protected void SetupComplete(bool checkSetup = true)
        {
            if (_setupCompleted && checkSetup) throw new InvalidOperationException("Setup already done");
            
            Initialize();
            
            _setupCompleted = true;
        }

        protected virtual void Initialize()
        {
        }
        
        protected void CheckIsSetupCompleted()
        {
            if (!_setupCompleted) throw new InvalidOperationException($"{GetType().Name} hasn't been setup yet!");
        }

        protected void LogInfo(string message, [CallerMemberName] string caller = null)
        {
            LogUtil.Info(message, callerTypeName, caller);
        }
        
        protected void LogWarn(string message, [CallerMemberName] string caller = null)
        {
            LogUtil.Warn(message, callerTypeName, caller);
        }

        protected void LogError(string message, [CallerMemberName] string caller = null)
        {
            LogUtil.Error(message, callerTypeName, caller);
        }
    }
    
    public abstract class FactoryByDependencyInjection : Factory
    {
        private IDependencyInjection _dependencyInjection;
        
        public FactoryByDependencyInjection([JetBrains.Annotations.NotNull] IDependencyInjection dependencyInjection)
        {
            if (dependencyInjection == null) throw new ArgumentNullException(nameof(dependencyInjection));
            
            _dependencyInjection = dependencyInjection;
        }

        /// <summary>
        /// The reference is cleared here, so calling Resolve once disposal has begun hits a null
        /// reference.
        /// </summary>
        protected override void WillDispose()
        {
            base.WillDispose();

            _dependencyInjection = null;
        }

        protected TItem Resolve<TItem>() where TItem : class
        {
            // Resolution goes through the container's main property.
            return _dependencyInjection.main.Resolve<TItem>();
        }
    }
}
