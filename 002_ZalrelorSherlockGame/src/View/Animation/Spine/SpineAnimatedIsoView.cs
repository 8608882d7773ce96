/*
 * Persistent isometric view that plays Spine animations through a director and saves the current
 * animation with its loop flag. The director is built lazily from the skeleton provider, and only
 * after Start, so Play throws before then. SetAnimationPosition and RestoreFromData instead park
 * their request in _endAnimationOnStart, and Start applies it. _currentAnimation is set only for
 * looping animations: it drives replay when the iso direction changes and serves as the loop flag
 * written to save data. isChanged compares the director's current animation and that loop flag
 * with the last saved data.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.SceneSave.SaveData;
using Zalrelor.Sherlock.Game.View.Iso;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
    /// <summary>
    /// Спайн-вью, который анимируется и может загружаться из сохранения 
    /// Анимация задается аниматтором.
    /// </summary>
    [RequireComponent(typeof(SpineSkeletonProvider))]
    public class SpineAnimatedIsoView : PersistentIsoView<SpineAnimatedIsoViewSaveData>, IAnimatedView
    {
        /// <summary>
        /// Created on demand by the spineDirector getter or assigned from outside; cleared on
        /// dispose.
        /// </summary>
        private ISpineDirector _spineDirector;
        [SerializeField]
        private SpineSkeletonProviderField _spineSkeletonProvider;
        /// <summary>
        /// When true, Start skips the error about a missing skeleton provider.
        /// </summary>
        private bool _omitSkeletonProviderCheck;
        /// <summary>
        /// Name of the animation currently looping, or null when nothing loops or the last play was
        /// one-shot.
        /// </summary>
        private string _currentAnimation;
        /// <summary>
        /// Direction the looping animation was last played for; seeded in Start and compared on
        /// each isoDirection change.
        /// </summary>
        private IsoDirection _lastDirection;
        private bool _isStarted;
        /// <summary>
        /// Position request received before a director existed; only the latest one is kept, and
        /// Start consumes it.
        /// </summary>
        private EndAnimationParams? _endAnimationOnStart;

        /// <summary>
        /// Управляет анимацией.
        /// </summary>
        public ISpineDirector spineDirector
        {
            get
            {
                var res = _spineSkeletonProvider;
                // Before Start, the getter returns whatever was assigned, possibly null, without
                // building a director. After Start, the first read creates one from the provider's
                // value.
                if (_isStarted && _spineDirector == null && res != null)
                {
                    _spineDirector = new SpineDirector(_spineSkeletonProvider.value);
                }

                return _spineDirector;
            }
            set
            {
                _spineDirector = value;
            }
        }

        public override bool isChanged => base.isChanged || IsSaveDataAnimationChanged();

        /// <inheritdoc cref="IsoView.isoDirection"/>
        public override IsoDirection isoDirection
        {
            set
            {
                base.isoDirection = value;

                // The director plays an animation for a given direction, so a looping animation is
                // restarted for the new direction. One-shot animations are left running.
                if (_lastDirection != value)
                {
                    _lastDirection = value;

                    if (_currentAnimation != null)
                    {
                        Play(_currentAnimation, true);
                    }
                }
            }
        }

        /// <inheritdoc cref="ISpineDirector.currentAnimationName"/>
        public string currentAnimationName => _spineDirector?.currentAnimationName;

        /// <inheritdoc cref="IAnimator.GetAnimationDurationSeconds"/>
        public float GetAnimationDurationSeconds(string animationName)
        {
            // Throws before Start, since the director is built only once started.
            ISpineDirector director = spineDirector;
            if (director == null)
            {
                throw new InvalidOperationException("Unable to retrieve animation duration - Spine Director is not set");
            }

            return director.GetAnimationDuration(animationName, isoDirection);
        }
        
        /// <summary>
        /// Отключает проверку наличия скелет-провайдера.
        /// </summary>
        /// <param name="value">Значение.</param>
        public void SetOmitSkeletonProviderCheck(bool value)
        {
            _omitSkeletonProviderCheck = value;
        }

        /// <summary>
        ///     Запускает анимацию.
        /// </summary>
        /// <param name="animationName">Имя анимации.</param>
        /// <param name="loop">Повторять анимацию по кругу.</param>
        /// <param name="speedMultiply">Коэффициент скорости.</param>
        /// <param name="ignoreMixing">Игнорировать смешения анимаций.</param>
        /// <param name="animationPosition">Позиция анимации (0..1).</param>
        public void Play(string animationName, bool loop = false, float speedMultiply = 1f, bool ignoreMixing = false,
            float animationPosition = -1)
        {
            ISpineDirector director = spineDirector;
            if (director == null)
            {
                throw new InvalidOperationException("Spine animation is not set");
            }
            
            // A null name falls back to the director's single animation; for example, Play(null,
            // true) on a skeleton with one state loops that state.
            string name = GetAnimationName(director, animationName);
            // Only looping plays are remembered, so direction changes and saves treat one-shot
            // animations as not looping.
            _currentAnimation = loop
                ? name
                : null;
            director.Play(name, isoDirection, loop, speedMultiply, ignoreMixing, animationPosition);
        }
        
        /// <inheritdoc cref="ISpineDirector.Play(string,Zalrelor.Sherlock.Game.View.Iso.IsoDirection,Zalrelor.UnityCoreLib.Core.Result.DidComplete{string},float,bool,float)"/>
        public void Play(string animationName, DidComplete onPlayDidComplete, float speedMultiply = 1f,
            bool ignoreMixing = false,
            float animationPosition = -1)
        {
            ISpineDirector director = spineDirector;
            if (director == null)
            {
                throw new InvalidOperationException("Spine animation is not set");
            }

            string name = GetAnimationName(director, animationName);
            _currentAnimation = null;
            // Adapts the optional callback to the director's string-typed completion delegate. The
            // play is one-shot, so _currentAnimation is cleared above and a direction change will
            // not restart it.
            DidComplete<string> didComplete = onPlayDidComplete != null
                ? new DidComplete<string>(onPlayDidComplete.Invoke)
                : null;
            director.Play(name, isoDirection, didComplete, speedMultiply, ignoreMixing,
                animationPosition);
        }
        
        /// <inheritdoc cref="ISpineDirector.SetAnimationPosition"/>
        public void SetAnimationPosition(string animationName, float animationPosition = 1f)
        {
            if (animationPosition < 0f || animationPosition > 1f)
            {
                throw new ArgumentOutOfRangeException(nameof(animationPosition), animationPosition,
                    "AnimationPosition should be between 0 and 1.");
            }

            ISpineDirector director = spineDirector;
            
            // Always non-looping: a position request parks the animation at a point. For example,
            // ("Open", 1) before Start is stored and applied by Start; after Start it is applied
            // at once.
            EndAnimationParams p =  new EndAnimationParams(animationName, false, animationPosition);
            
            if (director == null)
            {
                _endAnimationOnStart = p;
            }
            else
            {
                InternalSetEndAnimation(director, p);
            }
        }

        /// <inheritdoc cref="IAnimator.Stop"/>
        public void Stop()
        {
            _currentAnimation = null;
            // Uses the field, not the getter, so stopping never creates a director.
            _spineDirector?.Stop();
        }
        
        /// <summary>
        /// Устанавливает провайдер скелета.
        /// </summary>
        /// <param name="skeletonProvider">Провайдер скелета.</param>
        public void SetSkeletonProvider(ISpineSkeletonProvider skeletonProvider)
        {
            // Creates the serialized field on demand for views set up from code.
            if (_spineSkeletonProvider == null)
            {
                _spineSkeletonProvider = new SpineSkeletonProviderField();
            }

            _spineSkeletonProvider.value = skeletonProvider;
        }
        
        public override string ToString()
        {
            return $"SpineAnimatedIsoView{{name={name}}}";
        }
        
        protected override SpineAnimatedIsoViewSaveData SetupData(SpineAnimatedIsoViewSaveData data)
        {
            // The name is read from the director; the loop flag is stored as byte 1 or 0 depending
            // on whether _currentAnimation is set.
            data.animation = currentAnimationName;
            data.loop = (byte) (IsLoop() ? 1 : 0);

            return base.SetupData(data);
        }


        protected override void RestoreFromData(SpineAnimatedIsoViewSaveData data)
        {
            base.RestoreFromData(data);

            if (!string.IsNullOrEmpty(data.animation))
            {
                // Restored animations start at position 0 with the saved loop flag. If Start has
                // not run yet, the request is deferred the same way as in SetAnimationPosition.
                var parameters = new EndAnimationParams(data.animation, data.IsLoop(), 0);

                ISpineDirector director = spineDirector;
                if (director == null)
                {
                    _endAnimationOnStart = parameters;
                }
                else
                {
                    InternalSetEndAnimation(director, parameters);
                }
            }
        }

        protected override void ActiveDidChange()
        {
            base.ActiveDidChange();

            // Starts the view the first time it becomes self-active; Start ignores later calls.
            if (isSelfActive && _isStarted == false)
            {
                Start();
            }
        }

        protected override void DoManagedDispose()
        {
            // Disposes the serialized provider field before dropping references to it and to the
            // director.
            _spineSkeletonProvider?.Dispose();
            _spineSkeletonProvider = null;
            _spineDirector = null;
            _currentAnimation = null;

            base.DoManagedDispose();
        }

        private bool IsSaveDataAnimationChanged()
        {
            if (_savedData == null)
            {
                // With no saved data yet, the view always counts as changed.
                return true;
            }

            return _savedData.animation != currentAnimationName || _savedData.IsLoop() != IsLoop();
        }

        private bool IsLoop()
        {
            return _currentAnimation != null;
        }

        /// <summary>
        /// Explicit names pass through unchanged; only null triggers the director's
        /// single-animation lookup.
        /// </summary>
        private string GetAnimationName(ISpineDirector director, string animationName)
        {
            return animationName ?? director.GetSingleAnimation().GetStateName();
        }

        private void InternalSetEndAnimation([NotNull]ISpineDirector director,
             EndAnimationParams animationParams)
        {
            string name = GetAnimationName(director, animationParams.name);
            // Keeps _currentAnimation consistent with the loop flag, so later direction changes
            // and saves see the restored state.
            _currentAnimation = animationParams.loop ? name : null;
            director.SetAnimationPosition(name, isoDirection, animationParams.loop, null,
                animationParams.animationPosition);
        }

        private void Start()
        {
            if (_isStarted)
            {
                return;
            }

            // This only logs; start continues, and with no provider field the getter cannot build
            // a director.
            if (!_omitSkeletonProviderCheck  && _spineSkeletonProvider == null)
            {
                ULog.Error("Skeleton provider is not set!");
            }

            // _isStarted must be set before reading spineDirector, because the getter builds the
            // director only once started. The direction is captured so the first isoDirection
            // change is compared against it.
            _lastDirection = isoDirection;
            _isStarted = true;

            if (_endAnimationOnStart.HasValue)
            {
                ISpineDirector director = spineDirector;
                // The pending request is kept on this path, since it is cleared only after a
                // director is found.
                if (director == null)
                {
                    ULog.Error("spineDirector is null on start");
                    return;
                }
                
                EndAnimationParams p = _endAnimationOnStart.Value;
                _endAnimationOnStart = null;
                

                InternalSetEndAnimation(director, p);
            }
        }
        
        /// <summary>
        /// Calls to this method are compiled only when DEBUG is defined; the body is empty.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        private void Trace(string message)
        {
        }

        /// <summary>
        /// Immutable snapshot of a deferred position request: animation name (null means the single
        /// animation), loop flag and position.
        /// </summary>
        private struct EndAnimationParams
        {
            public readonly string name;
            public readonly bool loop;
            public readonly float animationPosition;

            public EndAnimationParams(string name, bool loop, float animationPosition)
            {
                this.name = name;
                this.loop = loop;
                this.animationPosition = animationPosition;
            }

            public override bool Equals(object obj)
            {
                if (obj == null)
                {
                    return false;
                }

                if (obj is EndAnimationParams other)
                {
                    return Equals(other);
                }

                return false;
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Combines the name, loop and position hashes with the multiplier 397 in
                    // unchecked arithmetic, so overflow wraps instead of throwing.
                    return (((name != null ? name.GetHashCode() : 0)*397*397) ^ loop.GetHashCode())*397 ^
                           animationPosition.GetHashCode();
                }
            }

            private bool Equals(EndAnimationParams other)
            {
                // Positions within 0.0001 count as equal; for example, 0.5 and 0.50005 match.
                return string.Equals(name, other.name) && loop == other.loop &&
                       Math.Abs(other.animationPosition - animationPosition) < 0.0001f;
            }
        }
    }
}
