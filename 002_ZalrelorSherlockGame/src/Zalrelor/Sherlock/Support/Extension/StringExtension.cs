/*
 * Formats a string for logs as "null" for null, the text itself, or in short form its length, such
 * as "String{Length=5}".
 */
namespace Zalrelor.Sherlock.Support.Extension
{
    /// <summary>
    /// Расширения строки.
    /// </summary>
    public static class StringExtension
    {
        public static string GetStringRepresentation(this string value, bool shortFormat = false)
        {
            if (value == null)
                return "null";

            if (!shortFormat)
                return value;
            return "String{Length=" + value.Length + "}";
        }
    }
}
