/*
 * An immutable error value that pairs a domain and a numeric code with a description and a
 * localized message. It may also hold extra data, a wrapped exception, and a parent error that
 * forms a chain. All fields are set once in the constructor and exposed through read-only
 * properties.
 */
namespace Zalrelor.UnityCoreLib.Core.Error
{
    using System;
    using System.Collections;

    public class Error : IError
    {
        private int _code;
        private string _domain;
        private string _description;
        private string _localizedMessage;
        private IDictionary _data;
        private IError _parentError;
        private Exception _exception;

        public Error(string domain, int code, string description, string localizedMessage, IError parentError = null, Exception exception = null, IDictionary data = null)
        {
            this._code = code;
            this._data = data;
            this._domain = domain;
            this._exception = exception;
            this._description = description;
            this._parentError = parentError;
            this._localizedMessage = localizedMessage;
        }

        public int code => this._code;
        public string domain => this._domain;
        public string description => this._description;
        public string localizedMessage => this._localizedMessage;
        public IDictionary data => this._data;
        public IError parentError => this._parentError;
        public Exception exception => this._exception;

        /// <summary>
        /// Prints the parent through its own ToString, so a chain of parents appears nested; the
        /// localized message and data are left out.
        /// </summary>
        public override string ToString()
        {
            return "Error{domain=" + this._domain
                + ", code=" + this._code
                + ", description=" + this.description
                + ", parentError=" + (this.parentError != null ? this.parentError.ToString() : "null")
                + ", exception=" + (this.exception != null ? this.exception.ToString() : "null")
                + "}";
        }
    }
}
