using System.Collections.Generic;

namespace Zalrelor.UnityCoreLib.Core.Extension
{
    /// <summary>
    /// Collection checks callable on a null reference.
    /// </summary>
    public static class CollectionExtension
    {
        public static bool IsNullOrEmpty<TItem>(this ICollection<TItem> value)
        {
            return value == null || value.Count == 0;
        }
    }
}
