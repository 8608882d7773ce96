/*
 * Keeps a separate reference counter for each owner, so one object can be captured independently
 * by several owners. Each owner gets its own Holder on first capture, and one owner's counts never
 * change another's. Lookups by object alone scan every owner. Disposal disposes each per-owner
 * counter before dropping the map.
 */
namespace Zalrelor.UnityCoreLib.Core.Holder
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class HolderByOwner : Disposable, IHolderByOwner
    {
        private Dictionary<object, IHolder> _map = null;

        public int Capture(object obj, object owner)
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));

            if (owner == null)
                throw new ArgumentNullException(nameof(owner));

            IHolder holder = null;

            if (this._map == null)
                this._map = new Dictionary<object, IHolder>();
            else if (this._map.ContainsKey(owner))
                holder = this._map[owner];

            // Also covers an owner key whose stored counter is null, which gets a fresh counter
            // here.
            if (holder == null)
                holder = this._map[owner] = new Holder();

            return holder.Capture(obj);
        }

        /// <summary>
        /// Releases only within the given owner's counter, and an unknown owner returns 0. An owner
        /// whose counts all reach zero stays in the map with an empty counter.
        /// </summary>
        public int Release(object obj, object owner, bool ignoreCount = false)
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));

            if (owner == null)
                throw new ArgumentNullException(nameof(owner));

            return this._map != null && this._map.ContainsKey(owner)
                ? this._map[owner].Release(obj, ignoreCount)
                : 0;
        }

        public bool IsCaptured(object obj, object owner)
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));

            if (owner == null)
                throw new ArgumentNullException(nameof(owner));

            return this._map != null && this._map.ContainsKey(owner) && this._map[owner].IsCaptured(obj);
        }

        /// <summary>
        /// True if any owner holds the object, checked owner by owner.
        /// </summary>
        public bool IsCaptured(object obj)
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));

            if (this._map != null)
                for (int i = 0, c = this._map.Count; i < c; i++)
                    if (this._map.ElementAt(i).Value.IsCaptured(obj))
                        return true;

            return false;
        }

        /// <summary>
        /// Owners with empty counters are skipped, so owners left behind after a full release do
        /// not make this return false.
        /// </summary>
        public bool IsEmpty()
        {
            if (this._map != null)
                using (var enumerator = this._map.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        var pair = enumerator.Current;
                        if (pair.Key != null && pair.Value != null && !pair.Value.IsEmpty())
                            return false;
                    }
                }

            return true;
        }

        protected override void DoManagedDispose()
        {
            if (this._map != null)
            {
                for (int i = 0, c = this._map.Count; i < c; i++)
                    this._map.ElementAt(i).Value.Dispose();

                this._map = null;
            }
        }
    }
}
