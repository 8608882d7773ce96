/*
 * Plain result holder: data and error are fixed at construction, and only the handled flag, which
 * starts false, can change later. The non-generic Result is the object-data form, and the
 * error-only constructors leave data at its default.
 */
using Zalrelor.UnityCoreLib.Core.Error;

namespace Zalrelor.UnityCoreLib.Core.Result
{
    public class Result<TResultData> : IResult<TResultData>
    {
        private IError _error;
        private TResultData _data;

        private bool _isHandled;

        public Result(TResultData data, IError error = null)
        {
            this._data = data;
            this._error = error;
        }

        public Result(IError error = null)
        {
            this._error = error;
        }

        public IError error => this._error;

        public TResultData data => this._data;
        /// <summary>
        /// This explicit IResult implementation returns the typed data as object, so both views see
        /// the same value.
        /// </summary>
        object IResult.data => this.data;

        public bool isHandled { get => this._isHandled; set => this._isHandled = value; }

        public override string ToString()
        {
            return "Result{data=" + (this.data?.ToString() ?? "null")
                + ", error=" + (this.error?.ToString() ?? "null")
                + ", isHandled=" + this.isHandled
                + "}";
        }
    }

    public class Result : Result<object>
    {
        public Result(object data, IError error = null) : base(data, error)
        {
        }

        public Result(IError error = null) : base(error)
        {
        }
    }
}
