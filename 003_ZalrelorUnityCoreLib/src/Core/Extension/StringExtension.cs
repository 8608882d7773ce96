namespace Zalrelor.UnityCoreLib.Core.Extension
{
    /// <summary>
    /// String checks callable on a null reference.
    /// </summary>
    public static class StringExtension
    {
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
