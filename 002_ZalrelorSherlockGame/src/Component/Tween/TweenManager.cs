/*
 * Wraps DOTween behind ITweenManager. Initialize must run exactly once to set DOTween up with
 * auto-play off; after that, tweens are started with Play, stopped with Kill and advanced by
 * ManualUpdate.
 */
using System;
using DG.Tweening;

namespace Zalrelor.Sherlock.Game.Component.Tween {
    using Tween = DG.Tweening.Tween;

    public class TweenManager : ITweenManager {
        /// <summary>
        /// Инициализировали менеджер.
        /// </summary>
        private bool _initialized;

        public void Initialize() {
            if (_initialized) {
                throw new InvalidOperationException("TweenManager has been initialized already!");
            }

            _initialized = true;

            // Turns on tween recycling and safe mode. With defaultAutoPlay set to None, new tweens
            // stay idle until Play is called here.
            DOTween.Init(true, true, LogBehaviour.Default);
            DOTween.defaultAutoPlay = AutoPlay.None;
        }

        /// <summary>
        /// Проверяет, запущен ли твин.
        /// </summary>
        public bool IsPlaying(Tween tween) {
            return tween != null ? tween.IsPlaying() : false;
        }

        /// <summary>
        /// Запускает твин.
        /// </summary>
        public void Play(Tween tween, TweenCallback onComplete) {
            if (tween == null) {
                throw new ArgumentNullException(nameof(tween));
            }

            // Starting a tween that is already running is an error. onComplete is added only after
            // this check, so a rejected call leaves the tween's callbacks unchanged.
            if (tween.IsPlaying()) {
                throw new ArgumentException("Provided tween has been started already!", nameof(tween));
            }

            if (onComplete != null) {
                // The callback is appended with +=, so repeated Play calls on the same tween
                // accumulate callbacks.
                tween.onComplete += onComplete;
            }

            tween.Play<Tween>();
        }

        /// <summary>
        /// Останавливает твин.
        /// </summary>
        public void Kill(Tween tween) {
            if (tween == null) {
                throw new ArgumentNullException(nameof(tween));
            }

            // Any tween still registered with DOTween is killed, whether running, paused or not yet played.
            if (tween.IsActive()) {
                tween.Kill();
            }
        }

        public void ManualUpdate(float deltaTimeSeconds, float unscaledDeltaTimeSeconds) {
            DG.Tweening.DOTween.ManualUpdate(deltaTimeSeconds, unscaledDeltaTimeSeconds);
        }
    }
}
