/*
 * Holds a lazily created list of distinct delegates that subclasses share; each subclass decides
 * how Invoke walks the list. Add and Remove ignore null and report whether the list changed, and
 * Remove passes the removed index to subclasses through OnRemoved. Disposal is refused while a
 * subclass marks itself as invoking.
 */
using System;
using System.Collections.Generic;

namespace Zalrelor.UnityCoreLib.Core.Callback
{
    public abstract class InvocationGroup<TDelegate> : Disposable where TDelegate : class
    {
        protected bool _isInvoking;
        protected List<TDelegate> _invocationList;

        public abstract void Invoke(Action<TDelegate> value);

        /// <summary>
        /// Returns false for null or for a delegate already present, so each delegate appears at
        /// most once; the list is created on the first add.
        /// </summary>
        public bool Add(TDelegate value)
        {
            var result = false;

            if (value != null)
            {
                if (this._invocationList == null)
                    this._invocationList = new List<TDelegate>();

                if (!this._invocationList.Contains(value))
                {
                    this._invocationList.Add(value);
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Removes the first equal entry and only then calls OnRemoved with its former index, so
        /// overrides see the list already shifted.
        /// </summary>
        public bool Remove(TDelegate value)
        {
            var result = false;

            if (value != null)
            {
                var list = this._invocationList;
                if (list != null)
                {
                    var index = list.IndexOf(value);
                    if (index >= 0)
                    {
                        list.RemoveAt(index);
                        result = true;
                        this.OnRemoved(index);
                    }
                }
            }

            return result;
        }

        public virtual void Clear()
        {
            this._invocationList?.Clear();
        }

        protected virtual void OnRemoved(int index) { }

        protected override void WillDispose()
        {
            base.WillDispose();

            // Subclasses set this flag around their invoke loop; disposing from inside a callback
            // would clear the list being walked.
            if (this._isInvoking)
                throw new InvalidOperationException("Attempt to dispose object during invocation!");
        }

        protected override void DoManagedDispose()
        {
            this._isInvoking = false;
            this._invocationList?.Clear();
            this._invocationList = null;
        }
    }
}
