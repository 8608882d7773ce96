/*
 * Calls each registered delegate in order over the live list, so a callback added during a pass is
 * reached in that same pass. The current position is kept in a field, and removals at or before it
 * shift it back, so removing an entry while invoking never skips the next callback.
 */
using System;

namespace Zalrelor.UnityCoreLib.Core.Callback
{
    public class CallbackList<TDelegate> : InvocationGroup<TDelegate>, IInvocationList<TDelegate> where TDelegate : class
    {
        private int _invokingPosition;

        public override void Invoke(Action<TDelegate> value)
        {
            this._isInvoking = true;

            var list = this._invocationList;
            if (list != null)
            {
                this._invokingPosition = 0;

                while (this._invokingPosition < list.Count)
                {
                    value(list[this._invokingPosition]);
                    this._invokingPosition++;
                }
            }

            this._isInvoking = false;
        }

        public override void Clear()
        {
            this._invokingPosition = 0;
            base.Clear();
        }

        protected override void OnRemoved(int index)
        {
            base.OnRemoved(index);

            // Example: at position 2, removing index 2 moves the next callback into slot 2;
            // decrementing to 1 lets the loop's increment land on 2 again.
            if (this._isInvoking && index <= this._invokingPosition)
                this._invokingPosition--;
        }

        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();
            this._invokingPosition = 0;
        }
    }
}
