/*
 * Writes entity and component events to an ILogger at Trace level as one-line messages of the form
 * entityId@contextName. The Will execute line is deferred: WillExecute only records the system
 * name, and the line is written just before the first event logged while that system runs. Did
 * execute is written at the end only if that happened, so systems that change nothing produce no
 * output. Setting active to false suppresses all output. Start does nothing, and Finish returns
 * the given path unchanged.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace Zalrelor.Sherlock.Debug.Logging
{
    [ExcludeFromCodeCoverage]
    public class ConsoleEventLogger : AbstractEventLogger
    {
        public bool active = true;

        private readonly ILogger _logger;

        /// <summary>
        /// Name from the last WillExecute, cleared by DidExecute. It is null outside a system's
        /// run.
        /// </summary>
        private string _currentSystem;
        /// <summary>
        /// Whether the Will execute line for _currentSystem has already been written.
        /// </summary>
        private bool _willExecuteLogged;
        
        public ConsoleEventLogger([NotNull] ILogger logger)
        {
            if (logger == null)
            {
                throw new ArgumentNullException("logger");
            }

            _logger = logger;
        }

        public override void WillExecute(string name)
        {
            _currentSystem = name;
        }

        public override void DidExecute(string name)
        {
            // When inactive, this returns before clearing, so _currentSystem and
            // _willExecuteLogged keep their values.
            if (!active) return;
            
            if (_willExecuteLogged)
            {
                _logger.Trace("Did execute " + name);
            }

            _currentSystem = null;
            _willExecuteLogged = false;
        }

        public override void CreateEntity(byte contextId, ulong entityId)
        {
            if (!active) return;
            if (!FilterEntity(entityId)) return;
            loggWillExecute();
            
            // For example, entity 7 in the first context passed to Initialize prints "Created
            // entity: 7@" followed by that context's name.
            _logger.Trace("Created entity: " + entityId + "@" + _contextNames[contextId]);
        }

        public override void DestroyEntity(byte contextId, ulong entityId)
        {
            if (!active) return;
            if (!FilterEntity(entityId)) return;
            loggWillExecute();
            
            _logger.Trace("Destroyed entity: " + entityId + "@" + _contextNames[contextId]);
        }

        public override void AddComponent(byte contextId, ulong entityId, string componentName,
            string componentDescription)
        {
            if (!active) return;
            if (!FilterEntity(entityId)) return;
            loggWillExecute();
            
            // componentName is not printed; only the description produced by LogUtil appears.
            _logger.Trace("Added component [" + entityId + "@" + _contextNames[contextId] + "] " +
                          componentDescription);
        }

        public override void RemoveComponent(byte contextId, ulong entityId, string componentName,
            string componentDescription)
        {
            if (!active) return;
            if (!FilterEntity(entityId)) return;
            loggWillExecute();
            
            _logger.Trace("Removed component [" + entityId + "@" + _contextNames[contextId] + "] " +
                          componentDescription);
        }

        public override void ReplaceComponent(byte contextId, ulong entityId, string componentName,
            string componentDescription)
        {
            if (!active) return;
            if (!FilterEntity(entityId)) return;
            loggWillExecute();
            
            _logger.Trace("Replaced component [" + entityId + "@" + _contextNames[contextId] + "] " +
                          componentDescription);
        }

        private bool FilterEntity(ulong entityId)
        {
            // Accepts every entity, so no event is filtered out.
            return true;
        }

        public override void Start()
        {
        }

        public override string Finish(string path)
        {
            return path;
        }
        
        private void loggWillExecute()
        {
            if (!active) return;
            
            // Events that arrive with no current system are logged without a Will execute header.
            if (!_willExecuteLogged && _currentSystem != null)
            {
                _logger.Trace("Will execute " + LogUtil.ToString(_currentSystem));
                _willExecuteLogged = true;
            }
        }
    }
}
