/*
 * Plays the level-goals window intro by chaining DOTween sequences through child tasks, each
 * started only after the previous one ends. First, in a zero-length tween, it jumps the panel
 * above the screen and the character off to the left, scaled from the canvas size. Next the panel
 * flies in past its stored position while the character slides back. Last, the panel bounces up
 * and settles as the character's clip plays. The stored positions and component references are
 * shared by the callbacks, so the `Setup` call must come before execution.
 */
using System;
using DG.Tweening;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.UI.Window.LevelGoals;
using Zalrelor.UnityCoreLib.Task;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Animation.LevelStart
{
    /// <inheritdoc />
    public class LevelGoalsWindowAnimation : Zalrelor.Sherlock.Game.View.Animation.Animation, ILevelGoalsWindowAnimation
    {
        private IUILevelGoalsWindow      _window;
        private IUIController            _uiController;
        private IUIAnimationFactory      _animationFactory;
        private ITransformComponent      _character;
        private ITransformComponent      _panel;
        private IUIAnimated              _characterAnimation;
        /// <summary>
        /// Original positions, recorded before the offscreen jump so the fly-in and bounce tweens
        /// know where to return.
        /// </summary>
        private Vector3                  _panelPos;
        private Vector3                  _charPos;

        public LevelGoalsWindowAnimation(
            IUIController       uiController
          , IUIAnimationFactory animationFactory
        )
        {
            _uiController     = uiController     ?? throw new ArgumentNullException(nameof(uiController));
            _animationFactory = animationFactory ?? throw new ArgumentNullException(nameof(animationFactory));
        }

        /// <inheritdoc />
        public void Setup(IUILevelGoalsWindow window)
        {
            _window = window ?? throw new ArgumentNullException(nameof(window));
        }

        protected override void DoExecute()
        {
            PrepareAndAnimate();
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _window             = null;
            _uiController       = null;
            _animationFactory   = null;
            _character          = null;
            _panel              = null;
            _characterAnimation = null;
            _panelPos           = default;
            _charPos            = default;
        }

        private void PrepareAndAnimate()
        {
            var prepareAnimation = DOTween.Sequence();

            // A null UI view makes the `?.` yield null and hence a null canvas, which is handled
            // below.
            var canvas = (RectTransform)((UserInterfaceView)_uiController.uiView)?.GetComponent<Canvas>().transform;
            if (canvas == null)
            {
                LogUtil.Error("User interface view not found.", nameof(LevelGoalsWindowAnimation),
                    nameof(PrepareAndAnimate));
                // A missing canvas or components is logged, and the animation succeeds instead of
                // failing, so the window still opens without its intro.
                Succeed();
                return;
            }

            var windowAnimationComponents = _window.animationComponents;
            if (windowAnimationComponents == null)
            {
                LogUtil.Error("Animation component for goals window not found.", nameof(LevelGoalsWindowAnimation),
                    nameof(PrepareAndAnimate));
                Succeed();
                return;
            }
            
            // Куда панель и куда персонаж, для того чтобы скрыть за верхним и нижним краями экрана соответственно.
            _character = windowAnimationComponents.characterTransform;
            _characterAnimation = windowAnimationComponents.characterAnimation;
            _panel     = windowAnimationComponents.panelTransform;

            _panelPos = _panel.position;
            _charPos  = _character.position;
            var r             = canvas.rect;
            // Offsets are scaled from a 1920x1080 reference. A 720-high canvas gives a panel y of
            // 1280*720/1080 ≈ 853, and a 960-wide canvas gives a character x of -1200*960/1920 =
            // -600.
            var panelToOffset = 1280f * r.height / 1080;
            var charToOffset  = -1200f * r.width / 1920;

            // Zero-duration tweens snap both objects offscreen. Only the panel's y and the
            // character's x change, and the new vectors take z = 0.
            prepareAnimation.Append(Move(_panel, new Vector3(_panelPos.x, panelToOffset), 0));
            prepareAnimation.Join(Move(_character, new Vector3(charToOffset, _charPos.y), 0));


            // Holds the character clip on its first frame while hidden, so it doesn't show an idle
            // pose before flying in.
            _characterAnimation.SetAnimationPosition("LevelGoalsStart", 0);
            var prepareAnimationTask = _animationFactory.CreateTweenAnimation(prepareAnimation);

            ExecuteChildTask(prepareAnimationTask, OnAnimationPrepared);
        }

        private void OnAnimationPrepared(ITaskResult<ITask<object>, object> taskResult)
        {
            // Callbacks that arrive after an interrupt or dispose are ignored, since the fields
            // may already be cleared.
            if (!isWorkingPhase) return;

            if (taskResult.error == null)
            {
                var flyAnimation = DOTween.Sequence();

                // Анимация прилета панели и перса
                flyAnimation.Append(Move(_panel, _panelPos + Vector3.down * 85F, 0.4F));
                // The panel lands 85 units below its original spot while the character returns
                // exactly, both over 0.4 s.
                flyAnimation.Join(Move(_character, _charPos, 0.4F));

                var flyAnimationTask = _animationFactory.CreateTweenAnimation(flyAnimation);
                ExecuteChildTask(flyAnimationTask, OnFlyEnd);
            }
            else
            {
                Fail(taskResult.error, null);
            }
        }

        private void OnFlyEnd(ITaskResult<ITask<object>, object> taskResult)
        {
            if (!isWorkingPhase) return;

            if (taskResult.error == null)
            {
                // A local copy is captured so the nested callback doesn't read the field, which
                // dispose sets to null.
                var characterAnimation = _characterAnimation;
                // Запускаем анимацию персонажа
                characterAnimation?.Play("LevelGoalsStart", _ =>
                {
                    // When the intro clip finishes, the character switches to a looping idle.
                    characterAnimation.Play("Idle", true, 1F, false, 0F);
                });

                var moveAnimation = DOTween.Sequence();
                // Покачаем болванчиком, для еще лучшего эффекта
                moveAnimation.Append(Move(_panel, _panelPos + Vector3.up * 15, 0.2F));
                // И покачали
                moveAnimation.Append(Move(_panel, _panelPos, 0.1F));
                // The bounce goes from 85 below to 15 above in 0.2 s, then back to the original in
                // 0.1 s. The whole intro takes 0.4 + 0.2 + 0.1 = 0.7 s.
                var moveAnimationTask = _animationFactory.CreateTweenAnimation(moveAnimation);
                // Only the bounce tween is awaited to complete this animation, and the character
                // clip keeps running independently.
                ExecuteChildTaskAndComplete(moveAnimationTask);
            }
            else
            {
                Fail(taskResult.error, null);
            }
        }

        private Tween Move(IPositionObject obj, Vector3 to, float time)
        {
            // Tweens a position through a getter and setter, so any `IPositionObject` can be
            // moved, not just Unity transforms.
            return DOTween.To(() => obj.position, p => obj.position = p, to, time);
        }
    }
}
