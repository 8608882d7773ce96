/*
 * Supplies the entity cleanup system; IAnimationSystemFactory inherits it, so animation factories
 * also give cleanup.
 */
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common.Destroy;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public interface IDestroyFactory
    {
        [NotNull]
        IEntityCleanupSystem CreateEntityCleanup();
    }
}
