/*
 * Loads an audio clip through the web request manager: the base task turns the path into a URL and
 * handles the result, while this subclass passes the audio type to GetAudioClip and counts only a
 * null clip as empty content.
 */
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    /// <summary>
    /// Задача по загрузке аудиоклипа.
    /// </summary>
    public class LoadAudioClipTask : LoadByWebRequestTask<IAudioClip>
    {
        /// <summary>
        /// Тип аудио.
        /// </summary>
        private readonly AudioType _type;

        /// <summary>
        /// The manager and path go to the base class, which rejects a null manager and a null or
        /// empty path.
        /// </summary>
        public LoadAudioClipTask(
            [NotNull] IWebRequestManager webRequestManager,
            [NotNull] string resourcePath,
            AudioType type) : base(webRequestManager, resourcePath)
        {
            _type = type;
        }

        protected override void DoRequest(
            IWebRequestManager webRequestManager,
            string url,
            DidComplete<IAudioClip> requestDidComplete)
        {
            // The audio type set in the constructor is passed with every request.
            webRequestManager.GetAudioClip(url, _type, requestDidComplete);
        }

        /// <summary>
        /// Only a null clip counts as empty; a non-null clip is accepted without further checks.
        /// </summary>
        protected override bool IsContentEmpty(IAudioClip data)
            => data == null;

        protected override void DoManagedDispose()
        {
        }
    }
}
