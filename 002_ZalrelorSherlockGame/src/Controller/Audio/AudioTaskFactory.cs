/*
 * Builds the audio tasks. Each task is resolved fresh from the main dependency container and
 * configured with its Setup call before it is returned, so callers get a task that is ready to
 * execute but has not started. The container comes from the main property of the injected
 * dependency source and is cleared on dispose.
 */
using System;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Audio
{
    public class AudioTaskFactory : Factory, IAudioTaskFactory
    {
        #region fields

        private IDependencyContrainer _di;

        #endregion

        #region ctor

        public AudioTaskFactory([NotNull] IDependencyInjection dependencyInjection)
        {
            if (dependencyInjection == null)
            {
                throw new ArgumentNullException(nameof(dependencyInjection));
            }
            _di = dependencyInjection.main;
        }

        #endregion

        #region public

        /// <summary>
        /// isLocation is passed through to StartSoundtrackTask, which uses it to build the
        /// soundtrack asset.
        /// </summary>
        public ITask<object> CreateStartSoundtrack(bool isLocation)
        {
            var task = _di.Resolve<StartSoundtrackTask>();
            task.Setup(isLocation);

            return task;
        }

        public IPlaySoundEffect CreatePlaySoundEffect(SoundEffect soundEffect)
        {
            var task = _di.Resolve<PlaySoundEffectTask>();
            task.Setup(soundEffect);

            return task;
        }

        public ITask<IAudioPlayer> CreateAudioPlayer(IAudioAsset audioAsset, AudioPlayerType playerType)
        {
            // Null is rejected here, before a task is resolved, so no task is taken from the
            // container for a call that cannot succeed.
            if (audioAsset == null)
            {
                throw new ArgumentNullException(nameof(audioAsset));
            }

            var task = _di.Resolve<CreateAudioPlayerTask>();
            task.Setup(audioAsset, playerType);

            return task;
        }

        #endregion

        #region protected

        protected override void DoManagedDispose()
        {
            _di = null;
        }

        #endregion
    }
}
