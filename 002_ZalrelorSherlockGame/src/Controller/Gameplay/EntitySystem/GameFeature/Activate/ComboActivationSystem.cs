/*
 * Shared base for ColorExplosionActivationSystem, LineComboActivationSystem and
 * RadialExplosionSystem: it rejects a null game context, hands it to the reactive base as the
 * context to collect from, and keeps it in a protected field.
 */
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate
{
    public abstract class ComboActivationSystem : ReactiveSystemBase<GameEntity>
    {
        protected GameContext _gameContext;

        protected ComboActivationSystem([NotNull] GameContext gameContext)
            : base(gameContext ?? throw new System.ArgumentNullException(nameof(gameContext)))
        {
            _gameContext = gameContext;
        }
    }
}
