/*
 * Dispose runs WillDispose, then the unmanaged step, then DoDispose, which by default calls the
 * required managed cleanup. The finalizer runs only the unmanaged step. An exception from
 * WillDispose stops disposal before any cleanup runs.
 */
using System;

namespace Zalrelor.UnityCoreLib.Core
{
    public abstract class Disposable : IDisposable
    {
        protected abstract void DoManagedDispose();

        ~Disposable()
        {
            this.DoUnmanagedDispose();
        }

        public void Dispose()
        {
            this.WillDispose();
            this.DoUnmanagedDispose();
            this.DoDispose();
        }

        protected virtual void WillDispose() { }

        protected virtual void DoDispose() { this.DoManagedDispose(); }

        protected virtual void DoUnmanagedDispose() { }
    }
}
