using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.Animation.Spine;
using Zalrelor.Sherlock.Game.View.Iso;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Animation
{
    /// <summary>
    /// Представление с анимированными объектом.
    /// </summary>
    /// <remarks>
    /// 
    /// Особенности:
    /// - При использовании SpineDirectorSet анимации обрабатываются таким образом, что если задан only: - обрабатываются
    ///   все перечисленные анимации. Если not - обрабатываются все, кроме перечиленных. Если only: и not: не заданы - обрабатываются
    ///   все.
    /// - Если в настройке анимации не указаны only: и not:, но указан trigger, при запуске анимации будет использован trigger,
    ///   иначе - animation. Таким образом дополнительные аримации учитывать не требуется.
    /// - Если в настройке анимации указаны only: и/или not:, шанс не учитывается при задании отдельной анимации. Из учитываемых
    ///   на основе only: и not: анимаций рассчитывается шанс по следующему правилу - шанс указанных только анимаций делится
    ///   на их количество и вычитается соответсвующе из доступных. К полученному шансу прибавляется шанс для not:.
    /// 
    /// </remarks>
    [RequireComponent(typeof(Spine.SpineSkeletonProvider))]
    public class AnimatedView : View, IAnimatedView
    {
        [SerializeField] [CanBeNull]
        private SpineSkeletonProviderField _spineSkeletonProvider = default;

        protected ISpineDirector _spineDirector = default;
        private string _skinName = default;

        /// <summary>
        /// Список обработчиков анимаций.
        /// </summary>
        [CanBeNull]
        public ISpineDirector spineDirector
        {
            // The director is created lazily from the skeleton provider, and any skin set earlier
            // is applied to it, so SetSkin may be called before the skeleton exists.
            get
            {
                var sp = _spineSkeletonProvider?.value;
                if (_spineDirector == null && sp != null)
                {
                    _spineDirector = new SpineDirector(sp);
                    if (_skinName != null)
                    {
                        _spineDirector.SetSkin(_skinName);
                    }
                }

                return _spineDirector;
            }
            set
            {
                _spineDirector = value;
                // A director assigned from outside also receives the skin chosen earlier.
                if (value != null && _skinName != null)
                {
                    value.SetSkin(_skinName);
                }
            }
        }

        /// <summary>
        /// Null until a director exists; reading this never creates one.
        /// </summary>
        public string currentAnimationName => _spineDirector?.currentAnimationName;

        /// <inheritdoc/>
        public float GetAnimationDurationSeconds(string animationName)
        {
            var director = RequireSpineDirector();
            var currAnimationName = GetAnimationName(director, animationName);

            return director.GetAnimationDuration(currAnimationName);
        }

        /// <inheritdoc/>
        public void SetSkin(string skinName)
        {
            if (string.IsNullOrEmpty(skinName))
            {
                throw new ArgumentNullOrEmptyException(nameof(skinName), skinName);
            }

            // Stored so that a director created later gets the same skin.
            _skinName = skinName;
            _spineDirector?.SetSkin(skinName);
        }

        /// <inheritdoc />
        public void Play(string animationName, bool loop = false, float speedMultiply = 1, bool ignoreMixing = false,
            float animationPosition = -1)
        {
            var director = RequireSpineDirector();
            
            var currAnimationName = GetAnimationName(director, animationName);

            // Hook for subclasses, run after the name is resolved and before playback starts.
            WillPlay(director);

            director.Play(currAnimationName, loop, speedMultiply: speedMultiply,
                ignoreMixing: ignoreMixing, animationPosition: animationPosition);
        }

        /// <inheritdoc />
        public void Play(string animationName, [CanBeNull] DidComplete onPlayDidComplete, float speedMultiply = 1,
            bool ignoreMixing = false, float animationPosition = -1)
        {
            var director = RequireSpineDirector();
            
            var currAnimationName = GetAnimationName(director, animationName);

            DidComplete<string> cb = onPlayDidComplete == null
                ? null
                : new DidComplete<string>(onPlayDidComplete.Invoke);
            
            WillPlay(director);
            
            // This overload passes animationPosition on to the director as well.
            director.Play(currAnimationName, onPlayDidComplete: cb, speedMultiply: speedMultiply, ignoreMixing: ignoreMixing,
                animationPosition: animationPosition);
        }

        /// <inheritdoc/>
        public void SetAnimationPosition(string animationName, float animationPosition)
        {
            if (animationPosition < 0 || animationPosition > 1)
            {
                throw new ArgumentOutOfRangeException(nameof(animationPosition), animationPosition,
                    "AnimationPosition should be between 0 and 1.");
            }

            var director = RequireSpineDirector();
            
            var currAnimationName = GetAnimationName(director, animationName);

            // Seeks without looping and in no iso direction; the position is a 0..1 fraction of
            // the animation.
            director.SetAnimationPosition(currAnimationName, IsoDirection.None, false, null, animationPosition);
        }

        public void Stop()
        {
            // Does not create a director; does nothing if none has been made yet.
            _spineDirector?.Stop(0);
        }

        /// <inheritdoc/>
        public void SetSkeletonProvider(ISpineSkeletonProvider skeletonProvider)
        {
            // The field may be empty when the view was built in code rather than serialized.
            if (_spineSkeletonProvider == null)
            {
                _spineSkeletonProvider = new SpineSkeletonProviderField();
            }

            _spineSkeletonProvider.value = skeletonProvider;
        }
        
        public override string ToString()
        {
            return $"{nameof(AnimatedView)}{{name={name}}}";
        }

        protected virtual void WillPlay(ISpineDirector director)
        {
        }

        /// <summary>
        /// Own references are released before the base dispose runs.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _spineSkeletonProvider?.Dispose();
            _spineSkeletonProvider = null;
            _spineDirector = null;
            _skinName = null;

            base.DoManagedDispose();
        }

        /// <summary>
        /// A null name means the director's single animation is used.
        /// </summary>
        private string GetAnimationName(ISpineDirector director, string animationName) =>
            animationName
            ?? director.GetSingleAnimation();

        [NotNull]
        private ISpineDirector RequireSpineDirector()
        {
            var director = spineDirector;
            if (director == null)
            {
                throw new InvalidOperationException("Spine animation is not set");
            }

            return director;
        }
        
        string IBehaviour.name
        {
            get => this.name;
            set => this.name = value;
        }
    }
}
