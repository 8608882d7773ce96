/*
 * Reference counter keyed by object: each Capture raises an object's count, and each Release
 * lowers it and drops the entry when it reaches zero. The map is created on the first capture and
 * discarded on dispose.
 */
namespace Zalrelor.UnityCoreLib.Core.Holder
{
    using System;
    using System.Collections.Generic;

    public class Holder : Disposable, IHolder
    {
        private Dictionary<object, int> _map = null;

        public int Capture(object obj)
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));

            var count = 0;

            if (this._map == null)
                this._map = new Dictionary<object, int>();
            else if (this._map.ContainsKey(obj))
                count = this._map[obj];

            // The first capture stores and returns 1; a second capture returns 2.
            this._map[obj] = ++count;

            return count;
        }

        /// <summary>
        /// Returns the count left after release: from 2 it returns 1, and from 1 it removes the
        /// entry and returns 0. ignoreCount removes the entry at any count and returns 0, and an
        /// object never captured also returns 0.
        /// </summary>
        public int Release(object obj, bool ignoreCount = false)
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));

            if (this._map == null || !this._map.ContainsKey(obj))
                return 0;

            var count = this._map[obj] - 1;

            if (count == 0 || ignoreCount)
            {
                this._map.Remove(obj);
                count = 0;
            }
            else
                this._map[obj] = count;

            return count;
        }

        public bool IsCaptured(object obj)
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));

            return this._map != null && this._map.ContainsKey(obj);
        }

        /// <summary>
        /// Returns false as soon as any entry has a positive count; a map that was never created
        /// counts as empty.
        /// </summary>
        public bool IsEmpty()
        {
            if (this._map != null)
                using (var enumerator = this._map.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        var pair = enumerator.Current;
                        if (pair.Key != null && pair.Value > 0)
                            return false;
                    }
                }

            return true;
        }

        protected override void DoManagedDispose()
        {
            this._map = null;
        }
    }
}
