/*
 * Gives animation code Unity's per-frame delta time and the real time since startup, both in
 * seconds.
 */
using Zalrelor.Sherlock.Game.View.Animation;

namespace Zalrelor.Sherlock.Game.Component.Manager.Time
{
    public class AnimationTimeProvider : IAnimationTimeProvider
    {
        public float deltaTimeSeconds => UnityEngine.Time.deltaTime;
        public float realtimeSinceStartupSeconds => UnityEngine.Time.realtimeSinceStartup;
    }
}
