/*
 * Adapts an Entitas cleanup system to the execute interface, so its Cleanup runs each time this
 * system's Execute is called.
 */
using System;
using Entitas;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem
{
    public class ExecuteCleanupSystem : IExecuteSystem
    {
        private ICleanupSystem _cleanupSystem;

        public ExecuteCleanupSystem([NotNull] ICleanupSystem cleanupSystem)
        {
            if (cleanupSystem == null)
            {
                throw new ArgumentNullException("cleanupSystem");
            }

            _cleanupSystem = cleanupSystem;
        }

        /// <inheritdoc />
        public void Execute()
        {
            _cleanupSystem.Cleanup();
        }
    }
}
