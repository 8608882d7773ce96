/*
 * The same counting contract as IHolder, but each count is kept per owner, plus one query that
 * checks every owner at once.
 */
using System;

namespace Zalrelor.UnityCoreLib.Core.Holder
{
    public interface IHolderByOwner : IDisposable
    {
        int Capture(object obj, object owner);

        int Release(object obj, object owner, bool ignoreCount = false);

        bool IsCaptured(object obj, object owner);

        bool IsCaptured(object obj);

        bool IsEmpty();
    }
}
