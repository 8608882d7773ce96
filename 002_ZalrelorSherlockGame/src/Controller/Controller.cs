/*
 * Base for controllers that combines a one-time setup flag, a lazily created task holder, tracked
 * model property-change subscriptions and logging tagged with the concrete type name. A subclass
 * calls SetupComplete once its dependencies are in place. That runs Initialize and only then marks
 * the controller ready, which CreateWindowFromPrefab and CheckIsSetupCompleted require. Tasks
 * started through ExecuteTask share one holder, and subscriptions are recorded per model so they
 * can be undone together. Disposal interrupts running tasks, detaches every tracked handler and
 * resets the setup flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller
{
    public abstract class Controller : Disposable, IController
    {
        /// <summary>
        /// Stays false until SetupComplete finishes Initialize, and is reset to false on disposal,
        /// so a disposed controller fails the setup checks.
        /// </summary>
        private bool _setupCompleted;

        /// <summary>
        /// Created on the first ExecuteTask call and shared by every later task; it is interrupted
        /// and disposed in DoDispose.
        /// </summary>
        [DisposeMode(DisposeModeType.Required)]
        private TaskHolder _holder;
        
        /// <summary>
        /// Optional source for the task holder. It is consulted only when the holder is first
        /// created, so setting it after the first ExecuteTask does not change the existing holder.
        /// </summary>
        [CanBeNull]
        private ICommonTaskFactory _commonTaskFactory;
        
        /// <summary>
        /// Keeps one handler per model so each subscription can be undone later; created on the
        /// first AddPropertyChangedHandler.
        /// </summary>
        private IDictionary<IBindableModel, PropertyChangedEventHandler> _propertyChangedEventHandlers;

        private string _callerTypeName;
        
        protected abstract LogSection defaultLogSection { get; }

        public bool isSetupCompeted => _setupCompleted;
        
        /// <summary>
        /// Looked up once through GetType and cached, so log lines name the concrete subclass
        /// rather than this base.
        /// </summary>
        private string callerTypeName => _callerTypeName ?? (_callerTypeName = GetType().Name); 
        
        [NotNull]
        protected TUIWindow CreateWindowFromPrefab<TUIWindow>([CanBeNull] IWindowController windowController, [CanBeNull] object windowPrefab) where TUIWindow : class, IUIWindow
        {
            // Null arguments and a controller that is not yet set up are all reported as
            // InvalidOperationException, not ArgumentNullException.
            if (windowController == null) throw new InvalidOperationException("Argument windowController is null");
            if (windowPrefab == null) throw new InvalidOperationException("Argument windowPrefab is null");
            if (!_setupCompleted) throw new InvalidOperationException("Callee controller hasn't been set up yet");

            try
            {
                return windowController.CreateWindow<TUIWindow>(windowPrefab);
            }
            catch (ArgumentException e)
            {
                // ArgumentNullException derives from ArgumentException, so it is also wrapped here
                // as a creation failure.
                throw new InvalidOperationException("Window creation failed", e);
            }
            catch (InvalidOperationException e)
            {
                // Any InvalidOperationException from CreateWindow gets this message whatever its
                // cause; the original is kept as the inner exception.
                throw new InvalidOperationException("Window controller hasn't been set up yet!", e);
            }
        }
        
        protected void SetupComplete()
        {
            if (_setupCompleted) throw new InvalidOperationException("Setup already done");
            
            // Initialize runs before the flag is set, so code inside it still fails
            // CheckIsSetupCompleted and CreateWindowFromPrefab. If Initialize throws, the flag
            // stays false and SetupComplete can be called again.
            Initialize();

            _setupCompleted = true;
        }
        
        protected void CheckIsSetupCompleted()
        {
            if (!_setupCompleted) throw new InvalidOperationException($"{GetType().Name} hasn't been setup yet!");
        }
        
        protected virtual void Initialize()
        {
        }

        protected void SetCommonTaskFactory([NotNull] ICommonTaskFactory commonTaskFactory)
        {
            if (commonTaskFactory == null) throw new ArgumentNullException(nameof(commonTaskFactory));
            
            _commonTaskFactory = commonTaskFactory;
        }
        
        protected void ExecuteTask<TResultData>([NotNull] ITask<TResultData> value,
            TaskDidExecuteCallback<ITask<TResultData>, TResultData> onComplete = null)
            where TResultData : class
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            
            if (_holder == null)
            {
                // Without a common task factory, a plain TaskHolder is used.
                _holder = _commonTaskFactory?.CreateHolder() ?? new TaskHolder();
            }
            
            // When no callback is given, failures are still logged through
            // DefaultExecuteTaskOnComplete.
            _holder.Execute(value, onComplete ?? DefaultExecuteTaskOnComplete);
        }
        
        protected void DefaultExecuteTaskOnComplete<TResultData>(ITaskResult<ITask<TResultData>, TResultData> res)
        {
            // A successful result is ignored; only a non-null error is logged, prefixed with the
            // concrete type name.
            if (res.error != null)
            {
                ULog.Error(callerTypeName + " - Task " + res.task + " failed with error: " + res.error);
            }
        }

        protected void AddPropertyChangedHandler(IBindableModel model, PropertyChangedEventHandler handler)
        {
            if (_propertyChangedEventHandlers == null)
            {
                // A freshly created dictionary is empty, so the duplicate check is skipped on the
                // first add.
                _propertyChangedEventHandlers = new Dictionary<IBindableModel, PropertyChangedEventHandler>();
            }
            else if (_propertyChangedEventHandlers.ContainsKey(model))
            {
                // A model already registered with a different handler is rejected before anything
                // is subscribed. Adding the same pair again only logs a warning and proceeds.
                if (_propertyChangedEventHandlers[model] != handler)
                {
                    throw new ArgumentException($"Model <{model}> already added.", nameof(model));
                }

                ULog.Warn($"Repeated add model <{model}> with same handler");
            }
            _propertyChangedEventHandlers[model] = handler;
            model.PropertyChanged += handler;
        }

        protected void RemovePropertyChangedHandler(IBindableModel model, PropertyChangedEventHandler handler)
        {
            // An unregistered model only logs a warning, and the unsubscribe below still runs.
            if (_propertyChangedEventHandlers == null || !_propertyChangedEventHandlers.ContainsKey(model))
            {
                ULog.Warn($"Model <{model}> is not registered");
            }
            else
            {
                // A mismatched handler throws before unsubscribing, which leaves both the stored
                // entry and the subscription in place.
                if (_propertyChangedEventHandlers[model] != handler)
                {
                    throw new ArgumentException($"Invalid handler for model <{model}>.", nameof(handler));
                }
            
                _propertyChangedEventHandlers.Remove(model);
            }
            model.PropertyChanged -= handler;
        }

        protected void RemoveAllPropertyChangedHandler()
        {
            if (_propertyChangedEventHandlers == null) return;
            
            // Each stored handler is detached from its model. The dictionary is then cleared but
            // kept for later adds.
            foreach (var keyValue in _propertyChangedEventHandlers)
                keyValue.Key.PropertyChanged -= keyValue.Value;
            
            _propertyChangedEventHandlers.Clear();
        }
        
        /// <summary>
        /// CallerMemberName fills in caller with the calling method's name, so each log line
        /// carries both the type and the member.
        /// </summary>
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
        
        protected void Trace(string message) => Trace(defaultLogSection, message);

        /// <summary>
        /// Calls are removed in builds without DEBUG, and the message argument is not evaluated
        /// either.
        /// </summary>
        [Conditional("DEBUG")]
        protected void DebugTrace(string message) => Trace(message);

        protected void Trace(LogSection section, string message) => LogUtil.Trace(section, callerTypeName + " - " + message);
        
        protected override void DoDispose()
        {
            base.DoDispose();
            
            // Reset so that setup checks fail after disposal.
            _setupCompleted = false;
            
            // Running tasks are interrupted before the holder itself is disposed and dropped.
            _holder?.Interrupt();
            _holder?.Dispose();
            _holder = null;

            _commonTaskFactory = null;

            _callerTypeName = null;

            if (_propertyChangedEventHandlers != null)
            {
                // Unsubscribing means the models no longer call these handlers on a disposed
                // controller.
                RemoveAllPropertyChangedHandler();
                _propertyChangedEventHandlers = null;
            }
        }
    }
}
