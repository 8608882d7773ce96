using System.Diagnostics.CodeAnalysis;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Audio;
using JetBrains.Annotations;
using UnityCoreLib = Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.View.UI.Sound
{
    /// <summary>
    /// Компонент обертка для воспроизведения UI звуков.
    /// 
    /// Должен размещаться на объекте, дочернему объектам которого требуется воспроизводить 
    /// звуки. Сами дочернии UI элементы не содержат ссылок на контроллер звука, вместо 
    /// этого они должны искать объект UISounds уровнем выше в иерархии и запрашивать 
    /// воспроизведение через него.
    /// </summary>
    public class UISounds : DisposableEntityBehaviour, IUISounds
    {
        #region Private fields

        [CanBeNull] private IAudioController _audioController;

        #endregion

        #region Public methods

        /// <summary>
        /// Needs to be called before Play; null is allowed and only causes an error to be logged
        /// later.
        /// </summary>
        public void SetAudioController(IAudioController audioController)
        {
            _audioController = audioController;
        }

        /// <summary>
        /// Child UI elements find this component through their parents and play sounds through it.
        /// </summary>
        public void Play(SoundEffect effect)
        {
            if (_audioController != null)
            {
                _audioController.PlaySoundEffect(effect);
            } else
            {
                UnityCoreLib.Core.Logger.ULog.Error("Trying to play effect <" + effect + "> while _audioController is null.");
            }
        }
        #endregion

        #region Protected methods
        protected override void DoManagedDispose()
        {
            _audioController = null;
        }
        #endregion
    }

    [System.Serializable]
	[ExcludeFromCodeCoverage]
    public class UISoundsField : SerializableField<UISounds, IUISounds>
    {
    }
}
