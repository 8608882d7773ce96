/*
 * Plays the super-combo swap between two field cells. Setup stores the field, both piece views,
 * their cell positions and a flag for the rainbow-plus sound. DoExecute places a pooled
 * SuperComboApply spine view midway between the cells, oriented along the swap axis. It binds both
 * piece views to its bones and raises their sorting, then runs the appear clip and an effect in
 * parallel. When the appear clip finishes, the bone followers are removed and a "Ready" event is
 * dispatched, which can happen before the effect ends. OnComplete unsubscribes, detaches the
 * followers again, resets the spine view's rotation and releases it to the view factory.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation.Swap
{
    /// <summary>
    /// Анимация свапа супер-комбо (очистка цветов + разряд + урон).
    /// </summary>
    public class SuperComboSwapAnimation : EventAnimation
    {
        #region Поля

        private IFieldView _fieldView;
        private IGameObject _sourceView;
        private IGameObject _targetView;
        private Position _sourcePosition;
        private Position _targetPosition;
        private IObjectManager _objectManager;
        private IGameplaySoundFactory _gameplaySoundFactory;
        private IGameplayViewFactory _gameplayViewFactory;
        /// <summary>
        /// Pooled view from the view factory, held from DoExecute until OnComplete releases it.
        /// </summary>
        private IGameObject<IGameplayAnimatedView> _applyAnimatedView;
        /// <summary>
        /// Kept only so OnComplete can unsubscribe from the appear animation.
        /// </summary>
        private ITask<object> _swapAnimation;
        /// <summary>
        /// When true, the appear animation plays the rainbow-plus apply sound instead of its
        /// default.
        /// </summary>
        private bool _isSuperComboRainbowPlusSwap;

        #endregion

        #region Конструкторы

        public SuperComboSwapAnimation(
            [NotNull] IObjectManager objectManager,
            [NotNull] IGameplaySoundFactory gameplaySoundFactory,
            [NotNull] IGameplayViewFactory gameplayViewFactory)
        {
            if (objectManager == null) throw new ArgumentNullException(nameof(objectManager));
            if (gameplaySoundFactory == null) throw new ArgumentNullException(nameof(gameplaySoundFactory));
            if (gameplayViewFactory == null) throw new ArgumentNullException(nameof(gameplayViewFactory));

            _objectManager = objectManager;
            _gameplaySoundFactory = gameplaySoundFactory;
            _gameplayViewFactory = gameplayViewFactory;
        }

        #endregion

        #region Методы

        public void Setup(
            [NotNull] IFieldView fieldView,
            [NotNull] IGameObject sourceView,
            [NotNull] IGameObject targetView,
            Position sourcePosition,
            Position targetPosition,
            bool isSuperComboRainbowPlusSwap = false)
        {
            if (fieldView == null) throw new ArgumentNullException(nameof(fieldView));
            if (sourceView == null) throw new ArgumentNullException(nameof(sourceView));
            if (targetView == null) throw new ArgumentNullException(nameof(targetView));

            _fieldView = fieldView;
            _sourceView = sourceView;
            _targetView = targetView;
            _sourcePosition = sourcePosition;
            _targetPosition = targetPosition;
            _isSuperComboRainbowPlusSwap = isSuperComboRainbowPlusSwap;
            SetupComplete();
        }

        protected override void DoExecute()
        {
            // If setup is missing, the check fails the task and nothing is built.
            if (CheckIsSetupCompletedOrFail())
            {
                var placeholder = _fieldView;
                var viewFactory = _gameplayViewFactory;

                var sourceView = _sourceView;
                var targetView = _targetView;
                var sourcePosition = _sourcePosition;
                var targetPosition = _targetPosition;

                var sourcePoint = placeholder.FieldPointToView(sourcePosition);
                var targetPoint = placeholder.FieldPointToView(targetPosition);
                // Any difference in x counts as horizontal; only pairs with equal x take the
                // vertical branch.
                var isHorizontalSwap = sourcePosition.x - targetPosition.x != 0;

                // Применяем поворот анимации
                var rotationZ = 0f;
                var flipX = false;
                Vector3? scale = null;

                Vector3 middle;
                if (isHorizontalSwap)
                {
                    // Halfway along x at the source row. Example: source x 1.0 and target x 2.0
                    // give a middle x of 1.5.
                    middle = new Vector3(sourcePoint.x + (targetPoint.x - sourcePoint.x) * 0.5f, sourcePoint.y);
                    // A swap toward smaller x mirrors the spine through initialFlipX and the
                    // effect through a scale of (-1, 1, 1). A swap toward larger x keeps both
                    // unmirrored.
                    if (sourcePosition.x > targetPosition.x)
                    {
                        flipX = true;
                        scale = new Vector3(-1, 1, 1);
                    }
                }
                else
                {
                    middle = new Vector3(sourcePoint.x, sourcePoint.y + (targetPoint.y - sourcePoint.y) * 0.5f);
                    // Example: source y 3 and target y 4 give -90; the reverse gives 90. Vertical
                    // swaps are rotated, never flipped.
                    rotationZ = (sourcePosition.y < targetPosition.y) ? -90 : 90;
                }
                var rotation = new Vector3(0, 0, rotationZ);

                var animatedView = viewFactory.GetAnimationView<IGameplayAnimatedView>(
                    Asset.GameplayAnimation(GameplayPrefabId.SuperComboApply),
                    placeholder.animationContainer, middle);
                animatedView.rotation = rotation;

                // Without a SkeletonAnimation component the flip is skipped and only a warning is
                // logged.
                var skeletonAnim = animatedView.GetComponent<Spine.Unity.SkeletonAnimation>();
                if (skeletonAnim != null)
                    skeletonAnim.initialFlipX = flipX;
                else
                    LogWarn($"Required skeleton animation not found: {animatedView}");

                _applyAnimatedView = animatedView;

                // Заставляем их следовать за костями
                targetView.FollowBone(animatedView, GameplayAnimationBoneId.Left.ToString());
                sourceView.FollowBone(animatedView, GameplayAnimationBoneId.Right.ToString());

                // Отображаем поверх остальных фишек
                _objectManager.SetSortingGroup(sourceView, "Gameplay - Animations", 3);
                // У исходника порядок больше, чтобы тот, на место которого попадут, был на заднем плане,
                // иначе при свапе вторым от фишки будет мелькать дефолтный порядок фишки
                _objectManager.SetSortingGroup(targetView, "Gameplay - Animations", 2);

                // Runs the appear clip and the effect together; the child task completes when the
                // parallel group does.
                var swapAnimation = new ParallelAnimation();
                var appearAnimation = new GameplayPlayAnimatedViewAnimation(
                    _objectManager, _gameplaySoundFactory, _gameplayViewFactory,
                    animatedView, animatedView.component, AnimationId.SuperComboAppear.ToString(),
                    sortingOrder: 0);
                if (_isSuperComboRainbowPlusSwap)
                    appearAnimation.SetSound(SoundEffect.SuperComboRainbowPlusApply);

                _swapAnimation = appearAnimation;
                // Only the appear clip is watched, so "Ready" does not wait for the effect.
                appearAnimation.AddOnCompleteCallback(OnSwapAnimationCompleted);

                // The effect is placed at the same middle point, with sorting order 4, above both
                // pieces.
                var animation = new GameplayEffectAnimation(_objectManager,
                    _gameplayViewFactory, _gameplaySoundFactory,
                    placeholder.animationContainer,
                    Asset.GameplayAnimation(AnimationId.SuperComboAppearEffect),
                    AnimationId.SuperComboAppearEffect,
                    middle, layer: "Gameplay - Animations", sortingOrder: 4);
                // The scale is set only for a swap toward smaller x; the rotation is always set
                // and is zero for horizontal swaps.
                if (scale.HasValue) animation.SetScale(scale.Value);
                animation.SetRotation(rotation);

                swapAnimation.Add(appearAnimation);
                swapAnimation.Add(animation);

                ExecuteChildTaskAndComplete(swapAnimation);
            }
        }

        /// <summary>
        /// Cleanup runs after base.OnComplete.
        /// </summary>
        protected override void OnComplete()
        {
            base.OnComplete();

            // The null check covers a run that never reached DoExecute's build step.
            _swapAnimation?.RemoveOnCompleteCallback(OnSwapAnimationCompleted);

            // Called again here, so the pieces are detached even if the appear callback was
            // ignored by the working-phase guard.
            RemoveBonFollowers();
            // Сохраняем, иначе при возврате в кеш анимацию не сбросится
            var applyAnimatedView = _applyAnimatedView;
            applyAnimatedView.rotation = Vector3.zero;

            // Once the view is released, the field is cleared so the pooled view is not touched
            // again.
            _gameplayViewFactory.ReleaseAnimationView(_applyAnimatedView);
            _applyAnimatedView = null;
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _fieldView = null;
            _sourceView = null;
            _targetView = null;
            _objectManager = null;
            _gameplaySoundFactory = null;
            _applyAnimatedView = null;
            _gameplayViewFactory = null;
            _swapAnimation = null;
            _isSuperComboRainbowPlusSwap = false;
        }

        /// <summary>
        /// Callbacks that arrive after the working phase are ignored. Otherwise the pieces are
        /// freed from the bones before listeners are told the swap is ready.
        /// </summary>
        private void OnSwapAnimationCompleted(ITaskResult<ITask<object>, object> taskResult)
        {
            if (!isWorkingPhase) return;

            RemoveBonFollowers();

            DispatchEvent("Ready");
        }

        /// <summary>
        /// Does nothing once dispose has cleared the object manager.
        /// </summary>
        private void RemoveBonFollowers()
        {
            var objectManager = _objectManager;
            if (objectManager != null)
            {
                RemoveBoneFollower(objectManager, _sourceView);
                RemoveBoneFollower(objectManager, _targetView);
            }
        }

        /// <summary>
        /// Skips views that are null or whose game object is already destroyed.
        /// </summary>
        private void RemoveBoneFollower(IObjectManager objectManager, IGameObject view)
        {
            if (view != null && !view.IsGameObjectDestroyed())
                view.RemoveBoneFollower(objectManager);
        }

        /// <summary>
        /// The log line is tagged with this class name and the calling member's name.
        /// </summary>
        private void LogWarn(string message,
            [CallerMemberName] string callerName = null)
            => LogUtil.Warn(message, nameof(SuperComboSwapAnimation), callerName);

        #endregion
    }
}
