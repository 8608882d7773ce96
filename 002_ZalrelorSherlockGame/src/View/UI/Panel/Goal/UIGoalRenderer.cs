/*
 * Renders one level goal: its icon, the remaining count, and a Proceed or Complete state chosen
 * from that count. OnDataChanged refreshes from the goal data. PlayUpdateAnimation re-reads the
 * count, switches the state and starts a collect animation from the context's factory, passing
 * whether this update has just completed the goal. Only one animation runs at a time, and its
 * completion callback frees the slot.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.UI.Image;
using Zalrelor.Sherlock.Game.View.UI.State;
using Zalrelor.Sherlock.Game.View.UI.Text;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Panel.Goal
{
    /// <summary>
    /// Рендерер цели.
    /// </summary>
    [RequireComponent(typeof(UIGoalRendererStateBehaviour))]
    public class UIGoalRenderer : DataRenderer<IGoal, IGoalRendererContext>, IUIGoalRenderer
    {
        /// <summary>
        /// Позиция для анимации появления достижения этой цели.
        /// </summary>
        public Vector3 updateAnimationTarget => _iconDisplay?.value?.position ?? position;
        
        /// <summary>
        /// Контроллер иконки.
        /// </summary>
        public ITransformComponent iconTransform => _iconTransform.value;

        /// <summary>
        /// Компонент эффекта.
        /// </summary>
        public IUIAnimated effectAnimation => _effectAnimation.value;

        /// <summary>
        /// Компонент для показа галочки.
        /// </summary>
        public IUIAnimated checkMarkAnimation => _checkAnimation.value;


        /// <summary>
        /// Protected because UIGoalResultRenderer rewrites this text after the base refresh.
        /// </summary>
        [SerializeField] protected UITextMeshProField _countDisplay;
        [SerializeField] private UIImageField _iconDisplay;
        [SerializeField] private UIGoalRendererStateBehaviourField _stateSwitcher;
        [SerializeField] private UISpineAnimatedField _effectAnimation;
        [SerializeField] private UISpineAnimatedField _checkAnimation;
        [SerializeField] private UITransformComponentField _iconTransform;

        /// <summary>
        /// Holds the running collect animation. While it is non-null, no new animation starts until
        /// OnAnimationComplete clears it.
        /// </summary>
        private IAnimation _animation;

        /// <summary>
        /// Проиграть анимацию обновления количества достижений цели.
        /// </summary>
        public void PlayUpdateAnimation()
        {
            // Nothing is updated or animated when no goal is bound.
            if (_data != null)
            {
                if (_countDisplay?.value != null)
                {
                    _countDisplay.value.text = _data.countRemaining.ToString();
                    _effectAnimation?.value?.SetActive(true);
                }

                // True only on the transition into Complete. If the remaining count goes from 1 to
                // 0 while the state was Proceed, it becomes true. A second call with 0 remaining
                // finds Complete already set and leaves it false.
                bool simulateCompletion = false;
                if (_stateSwitcher?.value != null)
                {
                    var prevState = _stateSwitcher.value.currentState;
                    // A remaining count of zero or below counts as Complete.
                    var newState = _data.countRemaining > 0
                        ? UIGoalRendererState.Proceed
                        : UIGoalRendererState.Complete;

                    _stateSwitcher.value.SetState(newState);

                    if (newState == UIGoalRendererState.Complete && newState != prevState)
                    {
                        simulateCompletion = true;
                    }
                }

                var animationFactory = context?.animationFactory;
                // A call made while an animation is running still updates the text and state but
                // starts no new animation. Without a factory in the context, no animation is ever
                // started.
                if (animationFactory != null && _animation == null)
                {
                    _animation = animationFactory.CreateGoalCollectAnimation(this, simulateCompletion);

                    _animation.Execute(OnAnimationComplete);
                }
            }
        }

        /// <summary>
        /// Frees the slot so the next PlayUpdateAnimation can start an animation, and logs the
        /// error description when the task failed.
        /// </summary>
        private void OnAnimationComplete(ITaskResult<ITask<object>, object> result)
        {
            _animation = null;
            if (result.error != null)
            {
                ULog.Error(result.error.description);
            }
        }

        public override string ToString() => $"{nameof(UIGoalRenderer)}{{name={name}}}";

        string IBehaviour.name { get => base.name; set => base.name = value; }

        /// <summary>
        /// The icon follows the data on every change. The count text and state refresh only on a
        /// full refresh with no property name, so a single-property change leaves them to
        /// PlayUpdateAnimation.
        /// </summary>
        protected override void OnDataChanged(string propertyName = null)
        {
            if (_data != null)
            {
                if (_iconDisplay?.value != null)
                {
                    _iconDisplay.value.resource = _data.iconRes;
                }

                if (propertyName == null)
                {
                    if (_countDisplay?.value != null)
                    {
                        _countDisplay.value.text = _data.countRemaining.ToString();
                    }

                    _stateSwitcher?.value?.SetState(_data.countRemaining > 0
                        ? UIGoalRendererState.Proceed
                        : UIGoalRendererState.Complete);
                }
            }
            else if (_iconDisplay?.value != null)
            {
                _iconDisplay.value.resource = null;
            }
        }

        /// <summary>
        /// Disposes each serialized part and any animation still running, dropping all references.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _countDisplay?.Dispose();
            _countDisplay = null;
            _iconDisplay?.Dispose();
            _iconDisplay = null;
            _stateSwitcher?.Dispose();
            _stateSwitcher = null;
            _effectAnimation?.Dispose();
            _effectAnimation = null;
            _checkAnimation?.Dispose();
            _checkAnimation = null;
            _iconTransform?.Dispose();
            _iconTransform = null;
            _animation?.Dispose();
            _animation = null;
        }
    }

    /// <summary>
    /// Binds the generic state behaviour to UIGoalRendererState. The RequireComponent attribute on
    /// UIGoalRenderer makes Unity add it alongside that component.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UIGoalRendererStateBehaviour : StateBehaviour<UIGoalRendererState>
    {
    }

    [ExcludeFromCodeCoverage, Serializable]
    public class UIGoalRendererStateBehaviourField :
        SerializableField<UIGoalRendererStateBehaviour, IStateBehaviour<UIGoalRendererState>>
    {
    }
}
