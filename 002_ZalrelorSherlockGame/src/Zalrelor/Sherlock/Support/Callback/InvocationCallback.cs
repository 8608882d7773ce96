/*
 * Struct that binds one data object so callbacks can be run with it, either a single delegate or
 * each delegate of an invocation list. A null list is skipped. Simple runs a parameterless
 * callback.
 */
using System;
using Zalrelor.UnityCoreLib.Core.Callback;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Support.Callback
{
    public struct InvocationCallback<TData> where TData : class
    {
        private readonly TData _data;

        public InvocationCallback(TData data)
        {
            _data = data;
        }

        public void Invoke(Action<TData> callback)
        {
            callback.Invoke(_data);
        }

        public void Invoke([CanBeNull] IInvocationList<Action<TData>> list)
        {
            if (list == null) return;
            list.Invoke(Invoke);
        }
    }

    public static class InvocationCallback
    {
        public static void Simple(Action callback)
        {
            callback.Invoke();
        }
    }
}
