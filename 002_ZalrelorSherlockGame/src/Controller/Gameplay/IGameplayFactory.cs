/*
 * Creates the parts of an Entitas-based gameplay setup: a random generator, system factories for
 * game, input, state, view and animation, a named Systems container, an entity factory, and the
 * animation and sound factories. The results feed one another. The entity factory from
 * CreateEntity, which needs a GameContext, goes into the game and state system factories. The
 * animation factory from CreateGameplayAnimation goes into the view and animation system
 * factories. A generator from CreateGenerator can serve as their random argument. So the entity
 * and animation factories must exist before the system factories that take them.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Support.Random;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public interface IGameplayFactory : IFactory
    {
        [NotNull]
        IRandomGenerator CreateGenerator();

        /// <summary>
        /// Takes all five contexts plus the entity factory and a random generator, and every
        /// argument is required.
        /// </summary>
        [NotNull]
        IGameSystemFactory CreateGameSystemFactory(
            [NotNull] IEntityFactory entityFactory,
            [NotNull] GameContext gameContext,
            [NotNull] StateContext stateContext,
            [NotNull] InputContext inputContext,
            [NotNull] AnimationContext animationContext,
            [NotNull] ViewContext viewContext,
            [NotNull] IRandomGenerator random);

        [NotNull]
        IInputSystemFactory CreateInputSystemFactory(
            [NotNull] InputContext inputContext,
            [NotNull] GameContext gameContext,
            [NotNull] StateContext stateContext);

        [NotNull]
        IGameStateSystemFactory CreateGameStateSystemFactory(
            [NotNull] IEntityFactory entityFactory,
            [NotNull] IOptions options,
            [NotNull] StateContext stateContext,
            [NotNull] GameContext gameContext,
            [NotNull] AnimationContext animationContext,
            [NotNull] IRandomGenerator random);

        [NotNull]
        IViewSystemFactory CreateViewSystemFactory(
            [NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] StateContext stateContext,
            [NotNull] GameContext gameContext,
            [NotNull] ViewContext viewContext,
            [NotNull] AnimationContext animationContext);

        /// <summary>
        /// Unlike the other system factories, its parameters carry no NotNull marks. It takes a
        /// view random generator and IGameplayOptions.
        /// </summary>
        [NotNull]
        IAnimationSystemFactory CreateAnimationSystemFactory(
            IGameplayAnimationFactory animationFactory,
            IRandomGenerator viewRandomGenerator,
            IGameplayOptions options,
            AnimationContext animationContext,
            GameContext gameContext,
            StateContext stateContext,
            ViewContext viewContext);

        /// <summary>
        /// The name may be null.
        /// </summary>
        [NotNull]
        Systems CreateSystems([CanBeNull] string name);

        [NotNull]
        IEntityFactory CreateEntity([NotNull] GameContext gameContext);

        [NotNull]
        IGameplayAnimationFactory CreateGameplayAnimation();

        [NotNull]
        IGameplaySoundFactory CreateGameplaySoundFactory();
    }
}
