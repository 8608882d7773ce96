/*
 * Contract for a set of delegates that can be added, removed, cleared, invoked through a
 * caller-supplied action, and disposed.
 */
using System;

namespace Zalrelor.UnityCoreLib.Core.Callback
{
    public interface IInvocationList<TDelegate> : IDisposable where TDelegate : class
    {
        bool Add(TDelegate value);

        void Invoke(Action<TDelegate> value);

        bool Remove(TDelegate value);

        void Clear();
    }
}
