using Zalrelor.Sherlock.Game.View.Iso;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Animation
{
    /// <summary>
    /// State-machine style control of animations through named parameters, with a direction.
    /// </summary>
    public interface IAnimator
    {
        IsoDirection isoDirection { get; set; }
        
        /// <summary>
        /// Whether Start has been called.
        /// </summary>
        bool isStarted { get; }

        void Start();

        bool          GetBool(string paramName);
        float         GetAnimationDurationSeconds(string animationName);
        
        void          SetBool(string paramName, bool value);

        // Триггер находит анимацию в StateMachine, поэтому если мы для директив создадим свой триггер,
        // то Ранимация стартанет без учета направления.
        // Поэтому триггер пока не используем. Вместо этого используем SetAnimationState
        void SetTrigger(string triggerName, float animationPosition = -1f);

        /// <summary>
        /// Cancels a trigger animation started with SetTrigger.
        /// </summary>
        void StopTrigger();
        
        void SetFloat(string paramName, float value);
        
        float GetFloat(string paramName);

        /// <summary>
        /// The handler gets the name of the animation that finished; null is accepted.
        /// </summary>
        void SetTriggerAnimationCompleteHandler([CanBeNull] DidComplete<string> handler);
        
        /// <summary>
        /// Sets a state of the parent animator as current.
        /// </summary>
        void SetAnimationState([NotNull] string stateName, float animationPosition);
    }
}
