/*
 * Invokes callbacks over a copy of the delegate list taken at the start of each pass, so callbacks
 * added or removed during invocation only affect later passes. The loop length is fixed from the
 * copy.
 */
using System;
using System.Collections.Generic;

namespace Zalrelor.UnityCoreLib.Core.Callback
{
    public class InvocationList<TDelegate> : InvocationGroup<TDelegate>, IInvocationList<TDelegate> where TDelegate : class
    {
        private List<TDelegate> _currentInvocationList;

        public override void Invoke(Action<TDelegate> value)
        {
            this._isInvoking = true;

            var list = this._invocationList;
            if (list != null)
            {
                var current = this._currentInvocationList;
                if (current != null)
                    current.Clear();
                else
                    current = new List<TDelegate>();

                // Example: with A and B registered, if A removes B, B still runs in this pass
                // because it is called from the copy.
                current.AddRange(list);

                list = current;
                for (int i = 0, len = list.Count; i < len; i++)
                    value(list[i]);

                this._currentInvocationList?.Clear();
            }

            this._isInvoking = false;
        }

        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();

            this._currentInvocationList?.Clear();
            this._currentInvocationList = null;
        }
    }
}
