/*
 * Contract for adding and removing callbacks that receive an animation event's string.
 */
using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Animation
{
    public interface IAnimationEventDispatcher
    {
        void AddEventListener([CanBeNull] Action<string> listener);
        void RemoveEventListener([CanBeNull] Action<string> listener);
    }
}
