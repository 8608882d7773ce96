/*
 * Advances tweens and gameplay animations once per call with both scaled and unscaled time. Scaled
 * delta comes straight from the time provider. Unscaled delta is measured as real time since the
 * previous Execute, or since construction on the first call.
 */
using System;
using Entitas;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Component.Tween;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Tween {
    public class AnimationUpdateSystem : IAnimationUpdateSystem {
        private float _unscaledTimeSeconds;
        private float _unscaledDeltaTimeSeconds;
        private ITweenManager _tweenManager;
        private IAnimationTimeProvider _animationTimeProvider;
        private IGameplayAnimationManager _gameplayAnimationManager;

        /// <summary>
        /// Создает систему обновления гейм-объектов
        /// </summary>
        /// <param name="tweenManager">Менеджер, который обновляет твины</param>
        public AnimationUpdateSystem([NotNull] ITweenManager tweenManager,
            [NotNull] IGameplayAnimationManager gameplayAnimationManager,
            [NotNull] IAnimationTimeProvider animationTimeProvider) {
            if (tweenManager == null) throw new ArgumentNullException("tweenManager");
            if (gameplayAnimationManager == null) throw new ArgumentNullException("gameplayAnimationManager");
            if (animationTimeProvider == null) throw new ArgumentNullException("animationTimeProvider");
            _tweenManager = tweenManager;
            _gameplayAnimationManager = gameplayAnimationManager;
            _animationTimeProvider = animationTimeProvider;
            // Seeding with the current real time keeps the first unscaled delta small, instead of
            // equal to the whole time since startup.
            _unscaledTimeSeconds = animationTimeProvider.realtimeSinceStartupSeconds;
        }

        public void Execute() {
            var timeProvider = _animationTimeProvider;

            var deltaTimeSeconds = timeProvider.deltaTimeSeconds;
            // Example: previous stamp 10.000 s and now 10.016 s give an unscaled delta of 0.016 s,
            // independent of whatever scaled delta the provider reports.
            _unscaledDeltaTimeSeconds = timeProvider.realtimeSinceStartupSeconds - _unscaledTimeSeconds;
            _tweenManager.ManualUpdate(deltaTimeSeconds, _unscaledDeltaTimeSeconds);
            
            // The gameplay animation manager receives only scaled time and is skipped when that
            // delta is negative.
            if (deltaTimeSeconds >= 0) _gameplayAnimationManager.ScheduleUpdate(deltaTimeSeconds);

            _unscaledTimeSeconds = timeProvider.realtimeSinceStartupSeconds;
        }
    }
}
