/*
 * Exception that wraps an IError, so error values can be thrown and caught. The exception message
 * is the error's description. The first constructor builds a new Error from its parts; the second
 * wraps an existing one.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Security.Permissions;

using Zalrelor.UnityCoreLib.Core.Error;

namespace Zalrelor.UnityCoreLib.Core.Exception
{
    [Serializable]
    public class ErrorException : System.Exception
    {
        private IError _error;

        public ErrorException(string domain, int code, string description,
            string localizedMessage, IError parentError = null, System.Exception exception = null,
            IDictionary data = null) : base(description)
        {
            this._error = new Error.Error(domain, code, description, localizedMessage, parentError, exception, data);
        }

        /// <summary>
        /// A null error gives an empty message rather than failing, and the error property then
        /// returns null.
        /// </summary>
        public ErrorException(IError error) : base(error?.description ?? string.Empty)
        {
            this._error = error;
        }

        public IError error => this._error;

        public override string ToString()
        {
            return $"ErrorException[error={(this.error != null ? this.error.ToString() : "null")}]";
        }

        #region Serialization
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            // Stores only the error's string form, not the error object, so the structured fields
            // do not survive serialization.
            info.AddValue("error", this.error != null ? this.error.ToString() : "null");
        }
        #endregion
    }
}
