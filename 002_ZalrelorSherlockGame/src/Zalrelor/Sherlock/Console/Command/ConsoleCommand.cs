/*
 * Shared base for console commands. Static helpers reach the running application through
 * Console.instance and resolve services from its main dependency container. They run tasks through
 * one lazily created TaskHolder that every command class shares, and they send messages to ULog.
 * Resolve yields null when any link in the chain from application to injector to container is
 * missing, while Require turns that null into an exception, so a command chooses between a silent
 * no-op and a caught failure.
 */
using JetBrains.Annotations;
using System;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Model.Application;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using SickDev.CommandSystem;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;

namespace Zalrelor.Sherlock.Console.Command
{
    public abstract class ConsoleCommand
    {
        /// <summary>
        /// Lazily created placeholder object; once it exists, owner returns the same instance to
        /// every caller.
        /// </summary>
        private static object _owner = default;
        /// <summary>
        /// Created on the first Execute call and reused afterwards, so tasks from all command
        /// classes go through this one holder.
        /// </summary>
        private static TaskHolder _holder = default;
        
        /// <summary>
        /// Null until Console.SetInstance has been called and the console has been given an
        /// application.
        /// </summary>
        [CanBeNull]
        protected static IApplication app => Console.instance?.app;
        
        [CanBeNull]
        protected static IDependencyInjection di => app?.depInj;
        [CanBeNull]
        protected static IDependencyContrainer ic => di?.main;

        [NotNull]
        protected static object owner => _owner ?? (_owner = new object());

        [CanBeNull]
        protected static TInterface Resolve<TInterface>() where TInterface : class
        {
            // Reads the container once through the null-propagating chain, so a missing
            // application, injector or container all give null here.
            var ic = ConsoleCommand.ic;
            if (ic == null) return default;

            return ic.Resolve<TInterface>();
        }
        
        [NotNull]
        protected static TInterface Require<TInterface>() where TInterface : class
        {
            // Throws with the type name, e.g. "Can't resolve ...IScreenManager", instead of
            // returning null, so callers can dereference the result directly.
            var interfaceInstance = Resolve<TInterface>();
            if (interfaceInstance == null)
                throw new InvalidOperationException($"Can't resolve {typeof(TInterface)}");
            
            return interfaceInstance;
        }

        protected static void Execute([CanBeNull] ITask<object> task, bool hideConsole = false)
        {
            if (task != null)
            {
                // The console is closed before the task starts; with a null task it stays open and
                // only the log line is written.
                if (hideConsole)
                {
                    Hide();
                }
                
                if (_holder == null) _holder = new TaskHolder();
                _holder.Execute(task, OnComplete);
            }
            else
                LogInfo("Task is null");
        }

        protected static void Execute<TResultData>([CanBeNull] ITask<TResultData> task,
            Action<TResultData> onSuccess) 
            where TResultData : class
        {
            // Passes the local OnComplete, which resolves to the callback overload below; on
            // success r.data goes to onSuccess, and on an error the result falls back to the
            // shared error logger.
            Execute(task, OnComplete);
            
            void OnComplete(ITaskResult<ITask<TResultData>, TResultData> r)
            {
                if (r.error == null)
                {
                    onSuccess(r.data);
                }
                else
                    ConsoleCommand.OnComplete(r);
            }
        }

        protected static void Execute<TResultData>([CanBeNull] ITask<TResultData> task,
            TaskDidExecuteCallback<ITask<TResultData>, TResultData> onComplete) 
            where TResultData : class
        {
            if (task != null)
            {
                if (_holder == null) _holder = new TaskHolder();
                _holder.Execute(task, r =>
                {
                    onComplete(r);
                });
            }
            else
                LogInfo("Task is null");
        }
        
        private static void OnComplete(ITaskResult<ITask<object>, object> result)
        {
            if (result.error != null)
                LogError("Task executing error: " + result);
        }

        protected static void LogInfo(string message)
        {
            ULog.Info(message);
        }

        protected static void LogError(string message)
        {
            ULog.Error(message);
        }

        protected static void LogException(string message, System.Exception exception)
        {
            LogError($"{message}:\n{exception}");
        }
        
        /// <summary>
        /// The compiler fills in callerMemberName, so a failure inside SetTimeScale logs
        /// "SetTimeScale failed:" followed by the exception.
        /// </summary>
        protected static void LogException(System.Exception exception,
            [System.Runtime.CompilerServices.CallerMemberName]
            string callerMemberName = null)
        {
            LogException($"{callerMemberName} failed", exception);
        }

        protected static void Hide()
        {
            Console.instance?.Hide();
        }
    }
}
