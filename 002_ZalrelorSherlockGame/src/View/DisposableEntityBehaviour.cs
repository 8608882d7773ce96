using Zalrelor.Sherlock.Game.Component;

namespace Zalrelor.Sherlock.Game.View
{
    /// <summary>
    /// Entity behaviour, that supports dispose. 
    /// </summary>
    public abstract class DisposableEntityBehaviour : EntityBehaviour, IDisposableEntityBehaviour
    {
        /// <summary>
        /// Doing managed dispose.
        /// </summary>
        protected abstract void DoManagedDispose();

        /// <summary>
        /// Перед Dispose
        /// </summary>
        protected virtual void WillDispose()
        {
        }
        
        /// <summary>
        /// При Dispose, после Unmanaged и перед Managed
        /// </summary>
        protected virtual void DoDispose()
        {
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~DisposableEntityBehaviour()
        {
            // The finalizer runs only unmanaged cleanup, because managed objects may already be
            // collected then.
            DoUnmanagedDispose();
        }
        
        /// <summary>
        /// При Dispose, сразу после WillDispose
        /// </summary>
        protected virtual void DoUnmanagedDispose()
        {
        }

        /// <summary>
        /// Disposes entity behaviour.
        /// </summary>
        public void Dispose()
        {
            // The order is WillDispose, unmanaged, DoDispose, managed. Nothing guards a second
            // call, so calling Dispose twice repeats every step.
            WillDispose();
            DoUnmanagedDispose();
            DoDispose();
            DoManagedDispose();
            System.GC.SuppressFinalize(this);
        }
    }
}
