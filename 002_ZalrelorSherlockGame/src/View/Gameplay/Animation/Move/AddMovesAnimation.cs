/*
 * Plays the booster moves effect. An animated view is spawned in the UI container at a start point
 * and can first play an Appear clip with a sound. It then flies to a target point while its Fly
 * clip runs in parallel, and finally plays Apply. After Apply succeeds it dispatches a "Ready"
 * event and succeeds. Setup must be called before execution, and OnComplete restores the view's
 * layer and returns it to the factory.
 */
using System;
using DG.Tweening;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.UnityCoreLib.Core.Result;
using UnityEngine;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation.Move
{
    public class AddMovesAnimation : EventAnimation
    {
        private IObjectManager _objectManager;
        private IGameplayViewFactory _gameplayViewFactory;
        private IGameplayAnimationFactory _animationFactory;
        private IGameplaySoundFactory _soundFactory;

        /// <summary>
        /// Per-run values filled in by Setup; _travelTimeSeconds becomes the duration of the DOMove
        /// tween.
        /// </summary>
        private IGameObject _uiAnimationContainer;
        private AnimationId _effectId;
        private Vector3 _startPosition;
        private Vector3 _targetPosition;
        private float _travelTimeSeconds;
        private bool _playAppear;

        /// <summary>
        /// The spawned effect view, held from DoExecute until OnComplete releases it.
        /// </summary>
        private IGameObject<IGameplayAnimatedView> _moves;

        /// <summary>
        /// All four services are required; a null one throws ArgumentNullException before any field
        /// is assigned.
        /// </summary>
        public AddMovesAnimation([NotNull] IObjectManager objectManager, [NotNull] IGameplayViewFactory gameplayViewFactory,
            [NotNull] IGameplayAnimationFactory animationFactory, [NotNull] IGameplaySoundFactory soundFactory)
        {
            if (objectManager == null)
            {
                throw new ArgumentNullException(nameof(objectManager));
            }

            if (gameplayViewFactory == null)
            {
                throw new ArgumentNullException(nameof(gameplayViewFactory));
            }

            if (animationFactory == null)
            {
                throw new ArgumentNullException(nameof(animationFactory));
            }

            if (soundFactory == null)
            {
                throw new ArgumentNullException(nameof(soundFactory));
            }

            _objectManager = objectManager;
            _gameplayViewFactory = gameplayViewFactory;
            _animationFactory = animationFactory;
            _soundFactory = soundFactory;
        }

        /// <summary>
        /// Only the container is checked for null; the effect id, the two points and the travel
        /// time are stored as given.
        /// </summary>
        public void Setup([NotNull] IGameObject uiAnimationContainer, AnimationId effectId,
            Vector3 startPosition, Vector3 targetPosition, float travelTimeSeconds, bool playAppear
        )
        {
            if (uiAnimationContainer == null)
            {
                throw new ArgumentNullException(nameof(uiAnimationContainer));
            }

            _uiAnimationContainer = uiAnimationContainer;
            _effectId = effectId;
            _startPosition = startPosition;
            _targetPosition = targetPosition;
            _travelTimeSeconds = travelTimeSeconds;
            _playAppear = playAppear;

            SetupComplete();
        }

        protected override void DoExecute()
        {
            CheckIsSetupCompletedOrFail();

            _moves = _gameplayViewFactory.GetAnimationView<IGameplayAnimatedView>(
                    Asset.GameplayAnimation(_effectId), _uiAnimationContainer, Vector3.zero
                );
            // While visible, the view renders on the foreground layer at sorting order 5 in the UI
            // animation group; OnComplete restores Playworld.
            _moves.layer = (int)Layer.ForegroundWhite;
            _objectManager.SetSortingGroup(_moves, "UI - Elements - Animations", 5);
            _moves.position = _startPosition;

            // With playAppear, the sound and the Appear clip come first and the flight starts from
            // OnMovesAppear; otherwise the flight starts at once.
            if (_playAppear)
            {
                _soundFactory.PlaySoundEffect(SoundEffect.BoosterMovesApply);
                _moves.component.Play(nameof(ApplyBoosterMovesEffect.Appear),
                        OnMovesAppear
                    );
            }
            else
            {
                Fly();
            }
        }

        protected override void OnComplete()
        {
            base.OnComplete();
            // The layer is restored before the view goes back to the factory. Nulling _moves makes
            // a repeated completion do nothing.
            if (_moves != null)
            {
                _moves.layer = (int)Layer.Playworld;
                _gameplayViewFactory?.ReleaseElementView(_moves);
                _moves = null;
            }
        }

        protected override void DoInterrupt()
        {
            // nothing
        }

        protected override void DoManagedDispose()
        {
            _objectManager = null;
            _gameplayViewFactory = null;
            _animationFactory = null;
            _soundFactory = null;
            _uiAnimationContainer = null;
            _moves = null;
        }

        private void OnMovesAppear(IResult res)
        {
            // Callbacks after the animation has left its working phase are ignored. An Appear
            // error fails the animation with PLAY_FAILED_UNKNOWN.
            if (!isWorkingPhase)
            {
                return;
            }

            if (res.error == null)
            {
                Fly();
            }
            else
            {
                FailWith(AnimationErrorCode.PLAY_FAILED_UNKNOWN, "Play animation Appear failed.", Lang.animationErrorPlayFailedMsg, res.error);
            }
        }

        private void Fly()
        {
            var moves = _moves;
            // The move tween and the Fly clip are combined into one ParallelAnimation child task,
            // whose result goes to OnFlyEnd.
            var tween = moves.GetGameObject().transform.DOMove(_targetPosition, _travelTimeSeconds);
            var tweenAnimation = _animationFactory.CreateTweenAnimation(tween);

            var animation = new GameplayPlayAnimatedViewAnimation(_objectManager, _soundFactory, _gameplayViewFactory,
                    moves, moves.component, nameof(ApplyBoosterMovesEffect.Fly));

            var parallel = new ParallelAnimation(tweenAnimation, animation);
            ExecuteChildTask(parallel, OnFlyEnd);
        }

        private void OnFlyEnd(ITaskResult<ITask<object>, object> flyResult)
        {
            if (!isWorkingPhase)
            {
                return;
            }

            // A failed flight completes this animation with the child's result; a successful one
            // starts the Apply clip.
            if (flyResult.error == null)
            {
                _moves.component.Play(nameof(ApplyBoosterMovesEffect.Apply),
                    OnMovesApplied
                );
            }
            else
            {
                CompleteByChild(flyResult);
            }
        }

        private void OnMovesApplied(IResult res)
        {
            if (!isWorkingPhase)
            {
                return;
            }

            // Ready is dispatched before Succeed, so listeners receive it before the animation
            // reports success.
            if (res.error == null)
            {
                DispatchEvent("Ready");
                Succeed();
            }
            else
            {
                FailWith(AnimationErrorCode.PLAY_FAILED_UNKNOWN, "Play animation Apply failed.", Lang.animationErrorPlayFailedMsg, res.error);
            }
        }
    }
}
