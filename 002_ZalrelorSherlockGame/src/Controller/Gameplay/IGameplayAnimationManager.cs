/*
 * Keeps a registry of gameplay animated views: they are registered and unregistered one at a time,
 * ScheduleUpdate gets a time step in seconds, ClearRegisteredAnimations empties the registry, and
 * Dispose ends the manager.
 */
using Zalrelor.Sherlock.Game.View.Animation;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public interface IGameplayAnimationManager : IDisposable
    {
        void RegisterAnimation([NotNull] IGameplayAnimatedView animatedView);

        void UnregisterAnimation([NotNull] IGameplayAnimatedView animatedView);

        void ScheduleUpdate(float deltaTimeSeconds);

        void ClearRegisteredAnimations();
    }
}
