using System;

namespace Zalrelor.Sherlock.Support.Attribute
{
    /// <summary>
    /// This attribute additionally checks array or string for zero length,
    /// after an array in the packet will empty, it will absent. After reading from the packet in this place will be default of array type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Parameter)]
    public class NotEmptyAttribute : System.Attribute
    {
        /// <summary>
        /// Marker only; the check lives in the code that reads the attribute.
        /// </summary>
        public NotEmptyAttribute()
        {
        }
    }
}
