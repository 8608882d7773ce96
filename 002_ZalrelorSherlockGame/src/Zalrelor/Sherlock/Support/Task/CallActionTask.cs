/*
 * Adapts a plain callback into a task: running it invokes the callback and then reports success,
 * and disposing drops the callback reference.
 */
using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Support.Task {

    /// <summary>
    /// Задача - вызов колбека колбека.
    /// </summary>
    public class CallActionTask : UnityCoreLib.Task.Task<object> {
        #region Fields
        private System.Action _action;
        #endregion
        #region .ctor
        public CallActionTask([NotNull] Action action) {
            if (action == null) {
                throw new ArgumentNullException("action");
            }

            this._action = action;
        }
        #endregion
        #region Methods
        protected override void DoExecute() {
            // If the callback throws, Succeed is not reached.
            this._action();

            this.Succeed();
        }

        /// <summary>
        /// Left empty: the callback runs synchronously inside DoExecute.
        /// </summary>
        protected override void DoInterrupt() { }

        protected override void DoManagedDispose() {
            this._action = null;
        }
        #endregion
    }
}
