using System;
using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.Util
{
    /// <summary>
    /// Reusable lists and arrays for short-lived buffers. Every buffer taken with Get or GetArray
    /// is handed back with Clear, which empties it; until then no one else gets it, so buffers
    /// may be nested or held across frames.
    /// </summary>
    public static class BufferUtils<T>
    {
        private static readonly Stack<List<T>> _lists = new Stack<List<T>>();
        private static readonly List<T[]> _arrays = new List<T[]>();

        public static List<T> Get()
        {
            return _lists.Count > 0 ? _lists.Pop() : new List<T>();
        }

        /// <summary>
        /// Null is ignored.
        /// </summary>
        public static void Clear(List<T> buffer)
        {
            if (buffer == null) return;

            buffer.Clear();
            _lists.Push(buffer);
        }

        /// <summary>
        /// An array of at least the given length; it may be longer.
        /// </summary>
        public static T[] GetArray(int minLength)
        {
            for (int i = 0, count = _arrays.Count; i < count; i++)
            {
                var array = _arrays[i];
                if (array.Length >= minLength)
                {
                    _arrays.RemoveAt(i);
                    return array;
                }
            }

            return new T[minLength];
        }

        /// <summary>
        /// Empties the array, takes it back and sets the reference to null.
        /// </summary>
        public static void Clear(ref T[] buffer)
        {
            if (buffer == null) return;

            Array.Clear(buffer, 0, buffer.Length);
            _arrays.Add(buffer);
            buffer = null;
        }
    }
}
