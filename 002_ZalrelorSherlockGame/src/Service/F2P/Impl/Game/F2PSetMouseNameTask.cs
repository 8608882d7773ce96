/*
 * Accepts a mouse name locally: execution logs the name and succeeds without a response object.
 * The name is checked at construction and cleared at disposal.
 */
using JetBrains.Annotations;

using Zalrelor.UnityCoreLib.Task;
using ULog = Zalrelor.UnityCoreLib.Core.Logger.ULog;

using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;

namespace Zalrelor.Sherlock.Game.Service.F2P.Impl.Game
{
    public class F2PSetMouseNameTask : F2PServiceMethodTask<object>
    {
        private string _mouseName;
        
        public F2PSetMouseNameTask([NotNull, NotEmpty] string mouseName)
        {
            if (string.IsNullOrEmpty(mouseName)) throw new ArgumentNullOrEmptyException("mouseName", mouseName);
            _mouseName = mouseName;
        }
        
        protected override void DoExecute()
        {
            ULog.Info("SetMouseName: " + _mouseName);
            // Calling Succeed with no argument ends the task without a result, which fits the
            // object result type.
            Succeed();
        }

        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();

            // The name is cleared after the base disposal, so a disposed task no longer holds it.
            _mouseName = null;
        }
    }
}
