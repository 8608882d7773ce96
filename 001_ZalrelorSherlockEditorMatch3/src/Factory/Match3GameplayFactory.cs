using Entitas;
using Zalrelor.Sherlock.Editor.Match3.Controller;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Support.Random;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Editor.Match3.Factory
{
    /// <summary>
    /// Фабрика для создания компонентов, необходимых для игрового процесса.
    /// </summary>
    /// <remarks>
    /// Dependency Injection не работает с составными референсами, поэтому создаем класса-обертку для фабрики.
    /// </remarks>
    public class Match3GameplayFactory : FactoryByDependencyInjection, IGameplayFactory
    {
        /// <summary>
        /// The standard factory that every member without an editor-specific reason delegates to.
        /// </summary>
        private IGameplayFactory _origin;

        public Match3GameplayFactory([NotNull] IDependencyInjection dependencyInjection)
            :
            base(dependencyInjection)
        {
            _origin = new GameplayFactory(dependencyInjection);
        }

        /// <summary>
        /// Создать генератор случайных чисел.
        /// </summary>
        public IRandomGenerator CreateGenerator()
        {
            // The editor settings are looked up at each call, so a seed change applies to the next
            // generator created.
            var settings = Resolve<Match3Settings>();
            // A set seed makes the generated boards repeat from run to run; a null settings object
            // or an empty seed falls back to the normal generator.
            if (settings != null && settings.seed.HasValue)
            {
                // The seed value goes straight to RandomGenerator, so the same seed gives the same
                // sequence.
                return new RandomGenerator(settings.seed.Value);
            }
            else
            {
                return _origin.CreateGenerator();
            }
        }

        /// <summary>
        /// Создать фабрику игровых систем.
        /// </summary>
        /// <param name="entityFactory">Фабрика entity.</param>
        /// <param name="gameContext">Игровой контекст.</param>
        /// <param name="stateContext">Контекст состояний.</param>
        /// <param name="inputContext">Контекст ввода.</param>
        /// <param name="animationContext">Контекст анимации.</param>
        /// <param name="viewContext">Контекст отображения.</param>
        public IGameSystemFactory CreateGameSystemFactory(
            IEntityFactory entityFactory,
            GameContext gameContext,
            StateContext stateContext,
            InputContext inputContext,
            AnimationContext animationContext,
            ViewContext viewContext,
            IRandomGenerator random)
        {
            return _origin.CreateGameSystemFactory(
                entityFactory,
                gameContext,
                stateContext,
                inputContext,
                animationContext,
                viewContext,
                random);
        }

        /// <summary>
        /// Создать фабрику систем обработки ввода.
        /// </summary>
        /// <param name="inputContext">Контекст ввода.</param>
        /// <param name="gameContext">Игровой контекст.</param>
        /// <param name="stateContext">Контекст состояний.</param>
        public IInputSystemFactory CreateInputSystemFactory(
            InputContext inputContext,
            GameContext gameContext,
            StateContext stateContext)
        {
            return _origin.CreateInputSystemFactory(inputContext, gameContext, stateContext);
        }

        /// <summary>
        /// Создать фабрику систем игровых состояний.
        /// </summary>
        /// <param name="entityFactory">Фабрика entity.</param>
        /// <param name="options">Настройки.</param>
        /// <param name="stateContext">Контекст состояний.</param>
        /// <param name="gameContext">Игровой контекст.</param>
        /// <param name="animationContext">Реактивный контекст анимации.</param>
        /// <param name="random">Генератор случайных чисел.</param>
        public virtual IGameStateSystemFactory CreateGameStateSystemFactory(
            IEntityFactory entityFactory,
            IOptions options,
            StateContext stateContext,
            GameContext gameContext,
            AnimationContext animationContext,
            IRandomGenerator random)
        {
            // This is the only factory built locally rather than delegated, so the game-state
            // systems come from the editor-specific wrapper.
            return new Match3GameStateSystemFactory(
                entityFactory,
                options,
                stateContext,
                gameContext,
                animationContext,
                random,
                Resolve<IDependencyInjection>()
            );
        }

        /// <summary>
        /// Создать фабрику view систем.
        /// </summary>
        /// <param name="animationFactory">Фабрика анимаций.</param>
        /// <param name="stateContext">Контекст состояния.</param>
        /// <param name="viewContext">Контекст view.</param>
        /// <param name="gameContext">Игровой контекст.</param>
        /// <param name="animationContext">Контекст анимации.</param>
        public IViewSystemFactory CreateViewSystemFactory(
            IGameplayAnimationFactory animationFactory,
            StateContext stateContext,
            GameContext gameContext,
            ViewContext viewContext,
            AnimationContext animationContext)
        {
            return _origin.CreateViewSystemFactory(
                animationFactory,
                stateContext,
                gameContext,
                viewContext,
                animationContext);
        }

        /// <summary>
        /// Создать фабрику систем анимации.
        /// </summary>
        /// <param name="animationFactory">Фабрика анимаций.</param>
        /// <param name="viewRandomGenerator">Генератор случайных чисел для view.</param>
        /// <param name="options">Настройки игры.</param>
        /// <param name="animationContext">Контекст анимации.</param>
        /// <param name="gameContext">Игровой контекст.</param>
        /// <param name="stateContext">Контекст состояний.</param>
        /// <param name="viewContext">Контекст вида.</param>
        public IAnimationSystemFactory CreateAnimationSystemFactory(
            IGameplayAnimationFactory animationFactory,
            IRandomGenerator viewRandomGenerator,
            IGameplayOptions options,
            AnimationContext animationContext,
            GameContext gameContext,
            StateContext stateContext,
            ViewContext viewContext)
        {
            return _origin.CreateAnimationSystemFactory(
                animationFactory,
                viewRandomGenerator,
                options,
                animationContext,
                gameContext,
                stateContext,
                viewContext);
        }

        /// <summary>
        /// Создать systems.
        /// </summary>
        public Systems CreateSystems(string name)
            => _origin.CreateSystems(name);

        /// <summary>
        /// Создать фабрику сущностей.
        /// </summary>
        /// <param name="gameContext">Игровой контекст.</param>
        public IEntityFactory CreateEntity(GameContext gameContext)
            => _origin.CreateEntity(gameContext);

        /// <summary>
        /// Создать аниматор процесса игры.
        /// </summary>
        public IGameplayAnimationFactory CreateGameplayAnimation()
            => _origin.CreateGameplayAnimation();

        /// <summary>
        /// Создать фабрику проигрывания звуков.
        /// </summary>
        public IGameplaySoundFactory CreateGameplaySoundFactory()
            => _origin.CreateGameplaySoundFactory();

        protected override void DoManagedDispose()
        {
            // Disposes the wrapped factory together with this one; setting it to null makes a
            // repeated dispose harmless.
            _origin?.Dispose();
            _origin = null;
        }
    }
}
