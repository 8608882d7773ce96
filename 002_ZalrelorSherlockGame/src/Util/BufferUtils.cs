using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.Util
{
    /// <summary>
    /// Helpers for buffers taken from BufferUtils&lt;T&gt;.
    /// </summary>
    public static class BufferUtils
    {
        /// <summary>
        /// Copies the buffer into a new array, then hands the buffer back emptied.
        /// </summary>
        public static T[] ToArrayAndClear<T>(this List<T> buffer)
        {
            var array = buffer.ToArray();
            BufferUtils<T>.Clear(buffer);
            return array;
        }
    }
}
