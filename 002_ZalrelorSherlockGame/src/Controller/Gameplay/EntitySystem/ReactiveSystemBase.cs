/*
 * Adds logging helpers to Entitas reactive systems. Each Log call forwards the message to LogUtil
 * with the concrete subclass's type name and the calling member's name, so every log line shows
 * the system and method that wrote it. Both constructors only pass their context or collector on
 * to ReactiveSystem.
 */
using System.Runtime.CompilerServices;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem
{
    public abstract class ReactiveSystemBase<TEntity> : ReactiveSystem<TEntity>
        where TEntity : class, IEntity
    {
        private string _callerTypeName;

        protected ReactiveSystemBase(IContext<TEntity> context) : base(context)
        {
        }

        protected ReactiveSystemBase(ICollector<TEntity> collector) : base(collector)
        {
        }

        /// <summary>
        /// GetType returns the derived class, not this base. Its name is looked up on first use and
        /// cached for later calls.
        /// </summary>
        private string callerTypeName => _callerTypeName ?? (_callerTypeName = GetType().Name);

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
}
