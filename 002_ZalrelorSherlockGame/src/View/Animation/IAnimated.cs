using Zalrelor.Sherlock.Game.View.Iso;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Animation
{
    /// <summary>
    /// A single animated object controlled directly by animation name.
    /// </summary>
    public interface IAnimated
    {
        /// <summary>
        /// Returns the animation name.
        /// For directional it can contain the direction. Use GetDirectionalAnimationName() to extract the base name.
        ///
        /// Returns null if no animation is playing.
        /// </summary>
        [CanBeNull]
        string currentAnimationName { get; }


        /// <summary>
        /// Duration in seconds of the named animation.
        /// </summary>
        float GetAnimationDurationSeconds(string animationName);

        /// <summary>
        /// Plays the animation.
        ///
        /// Stops the animation if null is passed.
        /// </summary>
        /// <param name="animationName">The name of the animation.</param>
        /// <param name="loop">True if the animation should be looping amd false otherwise.</param>
        /// <param name="speedMultiply">Speed multiplier</param>
        /// <param name="ignoreMixing">Stops the animation completely if called with a different animation.</param>
        /// <param name="animationPosition">
        /// Positive value to start the animation from a specific position.
        /// Otherwise the animation starts with a randomly.
        /// </param>
        void Play(
            [CanBeNull] string animationName,
            bool               loop                 = false,
            float              speedMultiply        = 1f,
            bool               ignoreMixing         = false,
            float              animationPosition    = -1f
        );

        /// <summary>
        /// Overload with a completion callback; it has no loop flag, since it waits for the
        /// animation to finish.
        /// </summary>
        void Play(
            string               animationName,
            DidComplete          onPlayDidComplete,
            float                speedMultiply        = 1f,
            bool                 ignoreMixing         = false,
            float                animationPosition    = -1f
        );


        /// <summary>
        /// Moves the named animation to a position; defaults to 1.
        /// </summary>
        void SetAnimationPosition(
            [CanBeNull] string animationName,
            float              animationPosition = 1f
        );

        /// <summary>
        /// Stops playback; currentAnimationName should then be null.
        /// </summary>
        void Stop();
    }
}
