/*
 * Animates the restart-level window, and it must be set up with a window and its state before
 * execution, or it fails. On execution it shifts the character offscreen to the left, hides the
 * cloud and tweens the character back. Once that move ends, it runs three branches together: the
 * cloud appears, the character's failed clip plays, and after a 0.3 s delay one of two heart clips
 * plays, chosen by the window state. As each of these clips completes, a shared handler maps it to
 * a looping idle clip. Interrupting restores the character position and cloud visibility.
 */
using System;
using DG.Tweening;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Component.Tween;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Animation.LevelStart
{
    /// <inheritdoc />
    public class RestartLevelWindowAnimation : Zalrelor.Sherlock.Game.View.Animation.Animation
    {
        // Смещение персонажа при открытой форточке
        private const int CHARACTER_OFFSET_TO_OUTSCREEN = 543;

        private IUIAnimationFactory _uiAnimationFactory;
        private IUIController _uiController;
        private ICommonTaskFactory _commonTaskFactory;
        private IUIStartLevelWindow _window;

        /// <summary>
        /// Chooses the heart variant: the unlimited-lives state uses the infinite-lives heart, and
        /// any other state uses the broken heart.
        /// </summary>
        private StartLevelWindowState _windowState;

        // Позиция персонажа
        private Vector3 _characterPosition;

        public RestartLevelWindowAnimation(
            [NotNull] IUIController uiController,
            [NotNull] IUIAnimationFactory uiAnimationFactory,
            [NotNull] ICommonTaskFactory commonTaskFactory
        )
        {
            _uiController = uiController ?? throw new ArgumentNullException(nameof(uiController));
            _uiAnimationFactory = uiAnimationFactory ?? throw new ArgumentNullException(nameof(uiAnimationFactory));
            _commonTaskFactory = commonTaskFactory ?? throw new ArgumentNullException(nameof(commonTaskFactory));
        }

        /// <summary>
        /// Синхронизиурет анимацию с окном.
        /// </summary>
        /// <param name="window">Окно.</param>
        /// <param name="windowState">Состояние которое открывает окно.</param>
        public void Setup(IUIStartLevelWindow window, StartLevelWindowState windowState)
        {
            _window = window ?? throw new ArgumentNullException(nameof(window));
            _windowState = windowState;

            // Marks the animation configured, which the check in `DoExecute` relies on.
            SetupComplete();
        }

        protected override void DoExecute()
        {
            // Without a prior `Setup` call the animation fails here instead of touching a null
            // window.
            if (!CheckIsSetupCompletedOrFail()) return;

            var uiView = _uiController.uiView;
            if (uiView == null)
            {
                LogUtil.Error("User interface view not found.", nameof(RestartLevelWindowAnimation),
                    nameof(DoExecute));
                // Missing UI view or components are logged and treated as success, so the window
                // opens unanimated instead of failing.
                Succeed();
                return;
            }

            var animationComponents = _window.animationComponents;
            if (animationComponents == null)
            {
                LogUtil.Error("Animation components for window not found.", nameof(RestartLevelWindowAnimation),
                    nameof(DoExecute));
                Succeed();
                return;
            }

            // Получаем величину смещения для анимации
            var offset = CHARACTER_OFFSET_TO_OUTSCREEN * uiView.width / 1920;

            var characterTransform = animationComponents.characterTransform;
            // Смещаем vic на оффсет, чтобы за пределами экрана
            _characterPosition = characterTransform.position;
            var offsetPosition = _characterPosition;
            offsetPosition.x -= offset;
            characterTransform.position = offsetPosition;
            // The cloud is hidden until the character finishes moving in, then re-enabled in
            // `OnOpenedComplete`.
            animationComponents.cloudAnimation.SetActive(false);

            // Устанавливаем анимацию на начальную позицию персонажа
            animationComponents.characterAnimation.SetAnimationPosition("LevelFailed", 0);

            // Получаем анимацию перемещения окна
            var tweenAnimation = characterTransform.DoMove(_characterPosition, 0.5F);
            // Передвигаем показ по месту
            var startAnimation = _uiAnimationFactory.CreateTweenAnimation(tweenAnimation);
            // Tweens the character back to its saved position over 0.5 s.
            ExecuteChildTask(startAnimation, OnOpenedComplete);
        }

        private void OnOpenedComplete(ITaskResult<ITask<object>, object> taskResult)
        {
            if (!isWorkingPhase) return;

            if (taskResult.error != null)
            {
                // A failed move is only logged, and the remaining animations still run.
                LogUtil.Error(taskResult.error.description, nameof(RestartLevelWindowAnimation),
                    nameof(OnOpenedComplete));
            }

            var animationComponents = _window.animationComponents;
            animationComponents.cloudAnimation.SetActive(true);

            // Парралельно запустить анимацию смайла и появление текста
            var parallels = _commonTaskFactory.CreateParallels();

            // Всплывает облачко, так как оно меньше сердца то задержки появления не делаем
            var cloudAnim =
                _uiAnimationFactory.CreatePlayAnimated(animationComponents.cloudAnimation,
                    "BubbleAppear");
            parallels.Add(cloudAnim);

            // Запускаем анимацию анимацию неудачи перса, emotion анимация потом запускается вдобавок и ниже в Idle анимации
            var characterFailedAnim =
                _uiAnimationFactory.CreatePlayAnimated(animationComponents.characterAnimation,
                    "LevelFailed");
            parallels.Add(characterFailedAnim);

            // Запускаем анимацию сердечка
            // Устанавливаем анимации сердечка активность в false
            var heartAnimated = animationComponents.brokenHeartAnimation;
            var heartAnimationId = "LoseLifeAppear";
            // Only `ReplayWithUnlimLives` switches to the unlimited heart and its clip, and all
            // other states keep the broken heart.
            if (_windowState == StartLevelWindowState.ReplayWithUnlimLives)
            {
                heartAnimated = animationComponents.unlimHeartAnimation;
                heartAnimationId = "InfLivesAppear";
            }

            // Hidden first so the heart stays invisible during the 0.3 s delay, then activated by
            // the tween callback.
            heartAnimated.SetActive(false);

            // А потом устанавливаем в true и запускем анимацию сердечка
            // Сперва запускаем задержку, потом хэарт, потом idle анимацию
            var heartDelayed = _commonTaskFactory.Sequence();

            // Анимация смены состояния сердца
            var heartSequance = DOTween.Sequence();
            heartSequance.AppendInterval(0.3F);
            // The `?.` guards against the heart reference being cleared before the delay elapses.
            heartSequance.AppendCallback(() => heartAnimated?.SetActive(true));

            var heartDelayAnim = _uiAnimationFactory.CreateTweenAnimation(heartSequance);

            var heartAnim = _uiAnimationFactory.CreatePlayAnimated(heartAnimated, heartAnimationId);
            // Registered directly on the heart task because it sits inside a sequence rather than
            // being a direct child of the parallel group.
            heartAnim.AddOnCompleteCallback(OnAnimationComplete);

            heartDelayed.Add(heartDelayAnim);
            heartDelayed.Add(heartAnim);

            parallels.Add(heartDelayed);

            // Each direct child of the parallel group reports here too, which is how the cloud and
            // character clips reach their idle loops.
            parallels.AddChildCompleteHandler(OnAnimationComplete);

            // Запускаем все анимации параллельно
            ExecuteChildTaskAndComplete(parallels);
        }

        private void OnAnimationComplete(ITaskResult<ITask<object>, object> taskResult)
        {
            if (!isWorkingPhase) return;

            if (taskResult.error == null)
            {
                // Results whose data isn't an `IAnimated`, and failed results, are ignored.
                var animated = taskResult.data as IAnimated;
                if (animated != null)
                {
                    var components = _window.animationComponents;

                    string animationId = null;

                    // Identifies which component finished by reference and picks its looping idle
                    // clip. An unrecognised component plays nothing.
                    if (animated == components.characterAnimation)
                        animationId = "LevelRestartIdle";
                    else if (animated == components.brokenHeartAnimation)
                        animationId = "LoseLifeIdle";
                    else if (animated == components.unlimHeartAnimation)
                        animationId = "InfLivesIdle";
                    else if (animated == components.cloudAnimation)
                        animationId = "BubbleIdle";

                    if (animationId != null)
                        animated.Play(animationId, true);
                }
            }
        }

        protected override void DoManagedDispose()
        {
            _uiController = null;
            _uiAnimationFactory = null;
            _commonTaskFactory = null;
            _window = null;
        }

        protected override void DoInterrupt()
        {
            // Puts the character back on screen and shows the cloud, so an interrupted run doesn't
            // leave the window half-animated.
            var animationComponents = _window.animationComponents;

            if (animationComponents != null)
            {
                animationComponents.characterTransform.position = _characterPosition;
                animationComponents.cloudAnimation.SetActive(true);
            }
        }
    }
}
