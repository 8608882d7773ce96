namespace Zalrelor.UnityCoreLib.Core
{
    /// <summary>
    /// Texts the core library prints.
    /// </summary>
    public static class CoreResources
    {
        /// <summary>
        /// Stands for a null value in string representations.
        /// </summary>
        public const string ARGUMENT_NULL_SHORT = "null";
    }
}
