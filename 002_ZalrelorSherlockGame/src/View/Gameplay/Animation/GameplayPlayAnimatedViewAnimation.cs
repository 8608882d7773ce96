/*
 * Plays one named animation of a gameplay animated view as a task, set up beforehand through
 * SetSound, SetBoneFollowers, SetLoop and SetReleaseAfterPlay. DoExecute checks the view, sets its
 * sorting group, attaches bone followers, subscribes to the view's events and passes them on
 * through DispatchEvent, plays the sound, then starts the animation. OnPlayComplete turns the
 * view's result into success or failure. OnComplete undoes the listening and the followers and
 * hands the view back to the factory. The flags _isListening, _isBoneFollowersAttached and
 * _releaseAfterPlay make each undo step run only once, and only after its matching step.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Animation.Spine;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation
{
    /// <summary>
    /// Plays an animation of a gameplay animated view: puts the view on its sorting layer, lets
    /// other views follow its bones, plays the sound and passes the view's events on. A looped
    /// animation runs until it is interrupted.
    /// </summary>
    public class GameplayPlayAnimatedViewAnimation : EventAnimation, IGameplayCustomizableAnimation
    {
        /// <summary>
        /// These three services are required; the constructor throws on null, and DoManagedDispose
        /// clears them.
        /// </summary>
        protected IObjectManager _objectManager;
        protected IGameplaySoundFactory _gameplaySoundFactory;
        protected IGameplayViewFactory _gameplayViewFactory;

        /// <summary>
        /// The object that holds the animated view; set by the constructor or by a subclass
        /// before execution.
        /// </summary>
        protected IGameObject _animatedObject;
        protected IGameplayAnimatedView _animatedView;

        private string _animationName;
        private string _layer;
        /// <summary>
        /// Used only when _layer is not null; a null order is passed to the object manager as it
        /// is.
        /// </summary>
        private int? _sortingOrder;
        /// <summary>
        /// Passed straight to the view's Play call as its last argument.
        /// </summary>
        private bool _ignoreMixing;
        /// <summary>
        /// Read in DoExecute, so SetLoop matters only if it is called before execution.
        /// </summary>
        private bool _loop;
        /// <summary>
        /// Cleared after the view is released, so OnComplete and DoManagedDispose never both
        /// release it.
        /// </summary>
        private bool _releaseAfterPlay;

        private SoundEffect _soundEffect = SoundEffect.None;
        private SoundEffectParams _soundEffectParams;

        /// <summary>
        /// Holds the caller's params array as given; null means no followers.
        /// </summary>
        private BoneFollowerParams[] _boneFollowers;
        private bool _isBoneFollowersAttached;
        private bool _isListening;

        /// <param name="animationName">A null name plays the only animation of the view.</param>
        /// <param name="layer">Sorting layer for the time of the animation; null keeps the current
        /// one.</param>
        public GameplayPlayAnimatedViewAnimation(
            [NotNull] IObjectManager objectManager,
            [NotNull] IGameplaySoundFactory gameplaySoundFactory,
            [NotNull] IGameplayViewFactory gameplayViewFactory,
            [NotNull] IGameObject animatedObject,
            [NotNull] IGameplayAnimatedView animatedView,
            [CanBeNull] string animationName,
            string layer = null,
            int? sortingOrder = 0,
            bool ignoreMixing = true,
            bool loop = false)
            : this(objectManager, gameplaySoundFactory, gameplayViewFactory, animationName, layer, sortingOrder,
                ignoreMixing, loop)
        {
            // SetAnimatedView throws if either the object or the view is null.
            SetAnimatedView(animatedObject, animatedView);
        }

        /// <summary>
        /// For subclasses that set the animated view themselves.
        /// </summary>
        protected GameplayPlayAnimatedViewAnimation(
            [NotNull] IObjectManager objectManager,
            [NotNull] IGameplaySoundFactory gameplaySoundFactory,
            [NotNull] IGameplayViewFactory gameplayViewFactory,
            [CanBeNull] string animationName,
            string layer,
            int? sortingOrder,
            bool ignoreMixing,
            bool loop)
        {
            _objectManager = objectManager ?? throw new ArgumentNullException(nameof(objectManager));
            _gameplaySoundFactory = gameplaySoundFactory ?? throw new ArgumentNullException(nameof(gameplaySoundFactory));
            _gameplayViewFactory = gameplayViewFactory ?? throw new ArgumentNullException(nameof(gameplayViewFactory));
            _animationName = animationName;
            _layer = layer;
            _sortingOrder = sortingOrder;
            _ignoreMixing = ignoreMixing;
            _loop = loop;
        }

        public string layer => _layer;

        public void SetSound(SoundEffect soundEffect, SoundEffectParams soundEffectParams = default)
        {
            _soundEffect = soundEffect;
            _soundEffectParams = soundEffectParams;
        }

        /// <summary>
        /// Returns this for chaining; a second call replaces the earlier followers instead of
        /// adding to them.
        /// </summary>
        public IGameplayCustomizableAnimation SetBoneFollowers(params BoneFollowerParams[] boneFollowerParams)
        {
            _boneFollowers = boneFollowerParams;
            return this;
        }

        public void SetLoop(bool value)
        {
            _loop = value;
        }

        /// <summary>
        /// The animated view goes back to the view factory once the animation is over.
        /// </summary>
        public void SetReleaseAfterPlay()
        {
            _releaseAfterPlay = true;
        }

        protected void SetAnimatedView([NotNull] IGameObject animatedObject, [NotNull] IGameplayAnimatedView animatedView)
        {
            _animatedObject = animatedObject ?? throw new ArgumentNullException(nameof(animatedObject));
            _animatedView = animatedView ?? throw new ArgumentNullException(nameof(animatedView));
        }

        /// <summary>
        /// Subclasses may pick the sound themselves; the base returns whatever SetSound stored.
        /// </summary>
        protected virtual SoundEffect GetSoundEffect(out SoundEffectParams soundEffectParams)
        {
            soundEffectParams = _soundEffectParams;
            return _soundEffect;
        }

        /// <summary>
        /// With a null layer, the interpolation prints an empty "&lt;&gt;", e.g. "Play animation
        /// &lt;Idle&gt; on animated view &lt;Box&gt; at &lt;&gt; failed due to missing animated
        /// view."
        /// </summary>
        protected virtual string GetErrorDesc(string reason) =>
            $"Play animation <{_animationName}> on animated view <{_animatedView?.name ?? "null"}> " +
            $"at <{_layer}> failed due to {reason}.";

        protected override void DoExecute()
        {
            var animatedObject = _animatedObject;
            var animatedView = _animatedView;

            // Fails before any state changes, so OnComplete finds nothing to undo.
            if (animatedObject == null || animatedView == null || animatedObject.IsGameObjectDestroyed())
            {
                FailWith(AnimationErrorCode.ANIMATED_VIEW_NOT_FOUND, GetErrorDesc("missing animated view"),
                    Lang.animationErrorAnimatedViewNotFoundMsg);
                return;
            }

            if (_layer != null)
                _objectManager.SetSortingGroup(animatedObject, _layer, _sortingOrder);

            // Followers are attached before the view starts to play.
            AttachBoneFollowers(animatedObject);

            // Subscribing before Play means events raised once playing starts reach this
            // animation's listeners.
            animatedView.AddEventListener(OnAnimatedViewEvent);
            _isListening = true;

            var soundEffect = GetSoundEffect(out var soundEffectParams);
            if (soundEffect != SoundEffect.None)
                _gameplaySoundFactory.PlaySoundEffect(soundEffect, soundEffectParams.runAtSameTimeLimit);

            // A looped play gets no completion callback, so nothing here calls Succeed; the task
            // can only end through interruption.
            if (_loop)
                animatedView.Play(_animationName, true, 1f, _ignoreMixing);
            else
                animatedView.Play(_animationName, OnPlayComplete, 1f, _ignoreMixing);
        }

        /// <summary>
        /// The animation is stopped on the view, so a looped one ends here.
        /// </summary>
        protected override void DoInterrupt()
        {
            // Stop is skipped for a destroyed object.
            if (_animatedObject != null && !_animatedObject.IsGameObjectDestroyed())
                _animatedView?.Stop();
        }

        protected override void OnComplete()
        {
            base.OnComplete();

            if (_isListening)
            {
                _animatedView?.RemoveEventListener(OnAnimatedViewEvent);
                _isListening = false;
            }

            // Followers are detached before the view is released, so their transforms are restored
            // while the animated object still exists.
            DetachBoneFollowers();

            if (_releaseAfterPlay && _animatedObject != null)
            {
                _gameplayViewFactory.ReleaseAnimationView(_animatedObject);
                _releaseAfterPlay = false;
            }
        }

        /// <summary>
        /// A view that should go back to the factory but never played goes back here.
        /// </summary>
        protected override void DoManagedDispose()
        {
            // Covers a view that never reached OnComplete, e.g. an animation disposed without
            // executing; the flag is still set then.
            if (_releaseAfterPlay && _animatedObject != null)
                _gameplayViewFactory?.ReleaseAnimationView(_animatedObject);

            _objectManager = null;
            _gameplaySoundFactory = null;
            _gameplayViewFactory = null;
            _animatedObject = null;
            _animatedView = null;
            _animationName = null;
            _layer = null;
            _boneFollowers = null;
        }

        private void AttachBoneFollowers(IGameObject animatedObject)
        {
            var boneFollowers = _boneFollowers;
            if (boneFollowers == null) return;

            for (int i = 0, n = boneFollowers.Length; i < n; i++)
            {
                var follower = boneFollowers[i];
                // The follower view is attached to the named bone of the animated object.
                follower.view.FollowBone(animatedObject, follower.boneName);

                // The rotation setting takes effect only if the follower has a SpineBoneFollower
                // component; otherwise it is ignored.
                var component = follower.view.GetComponent<SpineBoneFollower>();
                if (component != null)
                    component.followBoneRotation = follower.followBoneRotation;
            }

            // Set even for an empty array, which makes DetachBoneFollowers loop over nothing.
            _isBoneFollowersAttached = true;
        }

        private void DetachBoneFollowers()
        {
            var boneFollowers = _boneFollowers;
            if (!_isBoneFollowersAttached || boneFollowers == null) return;

            // The flag is cleared first, so a repeated call returns at once.
            _isBoneFollowersAttached = false;

            for (int i = 0, n = boneFollowers.Length; i < n; i++)
            {
                var follower = boneFollowers[i];
                var view = follower.view;
                // A destroyed follower is skipped: it is neither removed nor restored.
                if (view.IsGameObjectDestroyed()) continue;

                view.RemoveBoneFollower(_objectManager);

                // Without original params, the follower stays where the bone left it.
                if (follower.originalViewParams.HasValue)
                {
                    var original = follower.originalViewParams.Value;
                    view.position = original.position;
                    view.localScale = original.localScale;
                    view.rotation = original.rotation;
                }
            }
        }

        private void OnAnimatedViewEvent(string eventId)
        {
            // The event id is forwarded to every listener added through AddEventListener.
            DispatchEvent(eventId);
        }

        private void OnPlayComplete(IResult result)
        {
            // A late completion after the task has finished, e.g. after an interruption, is ignored.
            if (!isWorkingPhase) return;

            // A result error becomes PLAY_FAILED_UNKNOWN, and the error text goes into the
            // description.
            if (result.error != null)
                FailWith(AnimationErrorCode.PLAY_FAILED_UNKNOWN, GetErrorDesc(result.error.ToString()),
                    Lang.animationErrorPlayFailedMsg);
            else
                Succeed();
        }
    }
}
