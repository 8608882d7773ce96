/*
 * Argument exception that also carries the offending value. The two-argument constructor picks its
 * message from the value: null gives the "cannot be null" message and anything else gives the
 * "cannot be empty" one. The other constructors use the message they are given.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Zalrelor.UnityCoreLib.Core.Exception
{
    [Serializable]
    public class ArgumentNullOrEmptyException : ArgumentException
    {
        [NonSerialized]
        private object _argumentValue;

        /// <summary>
        /// Example: an empty string as the value produces "Value cannot be empty.", and
        /// ArgumentException adds the argument name.
        /// </summary>
        public ArgumentNullOrEmptyException(string argumentName, object argumentValue) :
            base(argumentValue == null ? "Value cannot be null." : "Value cannot be empty.", argumentName)
        {
            this._argumentValue = argumentValue;
        }

        public ArgumentNullOrEmptyException(string argumentName, object argumentValue, string message) :
            base(message, argumentName)
        {
            this._argumentValue = argumentValue;
        }

        public ArgumentNullOrEmptyException(string argumentName, object argumentValue, string message, System.Exception innerException) :
            base(message, argumentName, innerException)
        {
            this._argumentValue = argumentValue;
        }

        public object argumentValue { get { return this._argumentValue; } }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Adds the value under "argumentValue" after the base fields, so the value has to be
            // serializable by the formatter in use.
            info.AddValue("argumentValue", this.argumentValue);
        }
    }
}
