/*
 * Provides a base for systems that need a one-time setup guard and logging tagged with the
 * concrete type name. A subclass calls SetupComplete when its setup finishes, and calls
 * CheckIsSetupCompleted before work that depends on that setup. The Log methods forward to LogUtil
 * with the cached type name and the calling member's name.
 */
using System;
using System.Runtime.CompilerServices;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem
{
    /// <summary>Базовый класс для подсистемы ECS с нормальным логгированием.</summary>
    public abstract class SystemBase
    {
        private bool _setupCompleted;
        private string _callerTypeName;
        private string callerTypeName => _callerTypeName ?? (_callerTypeName = GetType().Name);

        /// <summary>
        /// With checkSetup true, a second call throws. Passing false marks setup as done no matter
        /// what earlier calls did.
        /// </summary>
        protected void SetupComplete(bool checkSetup = true)
        {
            if (_setupCompleted && checkSetup)
            {
                throw new InvalidOperationException("Setup already done");
            }

            _setupCompleted = true;
        }

        protected void CheckIsSetupCompleted()
        {
            if (!_setupCompleted)
            {
                throw new InvalidOperationException($"{GetType().Name} hasn't been setup yet!");
            }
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
}
