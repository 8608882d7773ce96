/*
 * Loads raw bytes through the web request manager; the base task builds the URL and reports
 * errors, and this subclass supplies GetBinary and treats null or zero-length data as empty.
 */
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    /// <summary>
    /// Задача по загрузке бинарных данных.
    /// </summary>
    public class LoadBinaryTask : LoadByWebRequestTask<byte[]>
    {
        public LoadBinaryTask(
            [NotNull] IWebRequestManager webRequestManager,
            [NotNull] string resourcePath) : base(webRequestManager, resourcePath)
        {
        }

        protected override void DoRequest(
            IWebRequestManager webRequestManager,
            string url,
            DidComplete<byte[]> requestDidComplete)
        {
            webRequestManager.GetBinary(url, requestDidComplete);
        }

        /// <summary>
        /// A 0-byte response counts as empty, so the base task fails it with EMPTY_CONTENT instead
        /// of succeeding with an empty array.
        /// </summary>
        protected override bool IsContentEmpty(byte[] data)
            => data == null || data.Length == 0;

        protected override void DoManagedDispose()
        {
        }
    }
}
