/*
 * Returns a value's ToString, or "null" for a null reference or a null ToString result.
 */
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Support.Extension
{
    public static class ObjectExtension
    {
        public static string GetDefaultStringRepresentation<T>([CanBeNull] this T value) where T : class
        {
            return value?.ToString() ?? "null";
        }
    }
}
