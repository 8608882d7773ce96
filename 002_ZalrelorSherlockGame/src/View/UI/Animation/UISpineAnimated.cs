/*
 * Plays Spine animations on a UI SkeletonGraphic through a spine director, which is created lazily
 * from a serialized skeleton provider. Each Play call registers this component as the director's
 * event dispatcher, so Spine events come back through DispatchEvent and are passed to every
 * registered listener. Alpha reads and writes the alpha channel of the SkeletonGraphic color.
 * Disposal releases the provider, detaches and disposes the director, and drops the listener list.
 * UISpineAnimatedField lets inspectors reference the component through IUIAnimated.
 */
using System;
using System.Runtime.CompilerServices;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Animation.Spine;
using Zalrelor.Sherlock.Game.View.Iso;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Callback;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Zalrelor.Sherlock.Game.View.UI.Animation
{
    [RequireComponent(typeof(SpineSkeletonProviderUI))]
    public class UISpineAnimated : UIComponent, IUIAnimated
    {
        /// <summary>
        /// Reads the backing field, not the lazy property, so this stays null until something has
        /// created the director.
        /// </summary>
        [CanBeNull] public string currentAnimationName => _spineDirector?.currentAnimationName;

        [DisposeMode(DisposeModeType.Required)]
        [CanBeNull]
        protected ISpineDirector _spineDirector;

        /// <summary>
        /// The director is built the first time a provider value exists and is cached after that;
        /// while the provider has no value, this returns null and tries again on the next access.
        /// </summary>
        protected ISpineDirector spineDirector
        {
            get
            {
                var provider = _spineSkeletonProvider?.value;
                if (_spineDirector == null && provider != null)
                {
                    _spineDirector = new SpineDirector(provider);
                }

                return _spineDirector;
            }
        }

        [SerializeField]
        [CanBeNull]
        private SpineSkeletonProviderUIField _spineSkeletonProvider;

        /// <summary>
        /// Set only for the span of DispatchEvent, so the non-capturing DoEventDispatch can pass
        /// the id to each listener.
        /// </summary>
        private string _eventId;

        [DisposeMode(DisposeModeType.Required)]
        private InvocationList<Action<string>> _eventInvocationList;

        /// <summary>
        /// Looked up with GetComponent on first alpha access and cached.
        /// </summary>
        private SkeletonGraphic _skeletonGraphic;

        public float alpha
        {
            get
            {
                if (_skeletonGraphic == null)
                    _skeletonGraphic = GetComponent<SkeletonGraphic>();
                
                return _skeletonGraphic.color.a;
            }
            set
            {
                if (_skeletonGraphic == null) _skeletonGraphic = GetComponent<SkeletonGraphic>();
                
                var color = _skeletonGraphic.color;
                color.a = value;
                _skeletonGraphic.color = color;
            }
        }

        /// <summary>
        /// Throws while no provider value is set, as the director is built from it.
        /// </summary>
        public float GetAnimationDurationSeconds(string animationName)
        {
            // Goes through the lazy property, so asking for a duration can itself create the
            // director.
            var spineDirector = this.spineDirector;

            if (spineDirector == null)
                throw new InvalidOperationException(
                    "Unable to retrieve animation duration - Spine Director is not set");

            return spineDirector.GetAnimationDuration(animationName);
        }

        public void Play(string animationName, bool loop = false, float speedMultiply = 1.00f, bool ignoreMixing = false,
            float animationPosition = -1.00f)
        {
            // Throws InvalidOperationException when the provider has no value yet.
            var spineDirector = RequireSpineDirector();

            // Re-registered on every play, so this component receives events from whatever clip is
            // playing.
            spineDirector.eventDispatcher = this;
            // A null name falls back to the director's GetSingleAnimation.
            spineDirector.Play(animationName ?? spineDirector.GetSingleAnimation(),
                loop: loop, speedMultiply: speedMultiply, ignoreMixing: ignoreMixing, animationPosition: animationPosition);
        }

        public void Play(string animationName, Zalrelor.UnityCoreLib.Core.Result.DidComplete onPlayDidComplete, float speedMultiply = 1.00f,
            bool ignoreMixing = false, float animationPosition = -1.00f)
        {
            var spineDirector = RequireSpineDirector();

            // Converts the caller's callback into the string-typed completion callback the
            // director takes; a null callback stays null.
            var onCompleteCallback =
                onPlayDidComplete != null ? onPlayDidComplete.Invoke : (Zalrelor.UnityCoreLib.Core.Result.DidComplete<string>) null;

            spineDirector.eventDispatcher = this;
            // UI animations have no isometric facing, so IsoDirection.None is passed.
            spineDirector.Play(animationName ?? spineDirector.GetSingleAnimation(), IsoDirection.None, onCompleteCallback,
                speedMultiply: speedMultiply, ignoreMixing: ignoreMixing, animationPosition: animationPosition);
        }

        public void SetAnimationPosition(string animationName, float animationPosition)
        {
            // The range check accepts 0 and 1 and rejects, for example, -1 or 1.5 before the
            // director is touched.
            if (animationPosition < 0.00f || animationPosition > 1.00f)
            {
                throw new ArgumentOutOfRangeException(nameof(animationPosition), animationPosition,
                    "AnimationPosition should be between 0 and 1.");
            }

            var spineDirector = RequireSpineDirector();

            spineDirector.SetAnimationPosition(animationName ?? spineDirector.GetSingleAnimation(), IsoDirection.None,
                false, null, animationPosition);
        }

        /// <summary>
        /// Uses the field directly, so Stop never creates a director.
        /// </summary>
        public void Stop()
        {
            _spineDirector?.Stop();
        }

        public void AddEventListener(Action<string> listener)
        {
            if (listener == null) return;

            // The list is created on the first real listener; null listeners are ignored.
            _eventInvocationList ??= new InvocationList<Action<string>>();
            _eventInvocationList.Add(listener);
        }

        public void RemoveEventListener(Action<string> listener)
        {
            if (listener == null) return;

            _eventInvocationList?.Remove(listener);
        }

        /// <summary>
        /// An empty or null id throws; otherwise the id is stored, every listener is called with it
        /// through DoEventDispatch, and the id is cleared.
        /// </summary>
        void ISpineEventDispatcher.DispatchEvent(string eventId)
        {
            if (string.IsNullOrEmpty(eventId))
                throw new ArgumentNullOrEmptyException(nameof(eventId), eventId);

            _eventId = eventId;

            _eventInvocationList?.Invoke(DoEventDispatch);

            _eventId = null;
        }

        [NotNull]
        private ISpineDirector RequireSpineDirector()
        {
            var spineDirector = this.spineDirector;
            if (spineDirector == null)
                throw new InvalidOperationException("Spine animation is not set");

            return spineDirector;
        }

        private void DoEventDispatch(Action<string> listener)
        {
            listener(_eventId);
        }

        public override string ToString()
        {
            return $"UISpineAnimated{{name={name}}}";
        }

        /// <summary>
        /// The dispatcher is detached before the director is disposed, so the director no longer
        /// refers back to this component.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _spineSkeletonProvider?.Dispose();
            _spineSkeletonProvider = null;
            
            if (_spineDirector != null)
                _spineDirector.eventDispatcher = null;
            
            _spineDirector?.Dispose();
            _spineDirector = null;

            _eventInvocationList?.Dispose();
            _eventInvocationList = null;
            _eventId = null;
        }
    }

    [Serializable]
    public class UISpineAnimatedField : SerializableField<UISpineAnimated, IUIAnimated>
    {
    }
}
