/*
 * Builds the gameplay's system factories, entity factory, random generator and systems container,
 * using the dependency injection container inherited from the base class. Each Create method
 * checks only some of its arguments for null, and the unchecked ones are passed through as given.
 * The game system, animation and sound factories come from the container itself. The others are
 * constructed directly and given container-resolved services such as the game UI controller, the
 * error handler or the container.
 */
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using System;
using Zalrelor.Sherlock.Support.Random;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem;
using Zalrelor.Sherlock.Game.Model.Options;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
	/// <summary>
	/// Фабрика компонентов, относящихся к миниигре.
	/// </summary>
	public class GameplayFactory : FactoryByDependencyInjection, IGameplayFactory
	{
		/// <see cref="FactoryByDependencyInjection.FactoryByDependencyInjection(IDependencyInjection)"/>
		public GameplayFactory([NotNull] IDependencyInjection dependencyInjection) : base(dependencyInjection)
		{
		}

		/// <see cref="IGameplayFactory.CreateGenerator()"/>
		public IRandomGenerator CreateGenerator()
		{
			// Each call returns a new generator rather than a shared one.
			return new RandomGenerator();
		}

		/// <see cref="IGameplayFactory.CreateGameSystemFactory(IEntityFactory, GameContext, StateContext, InputContext, AnimationContext, ViewContext, IRandomGenerator)"/>
		public IGameSystemFactory CreateGameSystemFactory(IEntityFactory entityFactory, GameContext gameContext, StateContext stateContext, InputContext inputContext, AnimationContext animationContext, ViewContext viewContext, IRandomGenerator random)
		{
			if (gameContext == null)
			{
				throw new ArgumentNullException(nameof(gameContext));
			}
			if (stateContext == null)
			{
				throw new ArgumentNullException(nameof(stateContext));
			}
			if (inputContext == null)
			{
				throw new ArgumentNullException(nameof(inputContext));
			}
			if (random == null)
			{
				throw new ArgumentNullException(nameof(random));
			}

			// The system factory comes from the container and gets its contexts through Setup
			// rather than its constructor, so it is configured here before it is returned.
			var result = Resolve<IGameSystemFactory>();
			result.Setup(entityFactory, gameContext, stateContext, inputContext, animationContext, viewContext, random);
			return result;
		}

		/// <see cref="IGameplayFactory.CreateInputSystemFactory(InputContext, GameContext, StateContext)"/>
		public IInputSystemFactory CreateInputSystemFactory(InputContext inputContext, GameContext gameContext, StateContext stateContext)
		{
			if (inputContext == null)
			{
				throw new ArgumentNullException(nameof(inputContext));
			}
			if (gameContext == null)
			{
				throw new ArgumentNullException(nameof(gameContext));
			}

			// The input system factory is given the container itself along with the contexts;
			// stateContext is passed on without a null check.
			return new InputSystemFactory(Resolve<IDependencyInjection>(), inputContext, gameContext, stateContext);
		}

		/// <see cref="IGameplayFactory.CreateGameStateSystemFactory(IEntityFactory, IOptions, StateContext, GameContext, AnimationContext, IRandomGenerator)"/>
		public IGameStateSystemFactory CreateGameStateSystemFactory(IEntityFactory entityFactory,
			IOptions options, StateContext stateContext, GameContext gameContext, AnimationContext animationContext, IRandomGenerator random)
		{
			if (entityFactory == null)
			{
				throw new ArgumentNullException(nameof(entityFactory));
			}
			if (options == null)
			{
				throw new ArgumentNullException(nameof(options));
			}
			if (stateContext == null)
			{
				throw new ArgumentNullException(nameof(stateContext));
			}
			if (gameContext == null)
			{
				throw new ArgumentNullException(nameof(gameContext));
			}
			if (animationContext == null)
			{
				throw new ArgumentNullException(nameof(animationContext));
			}
			if (random == null)
			{
				throw new ArgumentNullException(nameof(random));
			}

			// This method and CreateViewSystemFactory are the only two that resolve the game UI
			// controller for their factory. All six arguments passed here were null-checked above.
			return new GameStateSystemFactory(
				Resolve<IGameUIController>(),
				entityFactory,
				options,
				stateContext,
				gameContext,
				animationContext,
				random);
		}

		/// <see cref="IGameplayFactory.CreateViewSystemFactory(IGameplayAnimationFactory, StateContext, GameContext, ViewContext, AnimationContext)"/>
		public IViewSystemFactory CreateViewSystemFactory(IGameplayAnimationFactory animationFactory, StateContext stateContext, GameContext gameContext, ViewContext viewContext, AnimationContext animationContext)
		{
			if (stateContext == null)
			{
				throw new ArgumentNullException(nameof(stateContext));
			}
			if (gameContext == null)
			{
				throw new ArgumentNullException(nameof(gameContext));
			}
			if (viewContext == null)
			{
				throw new ArgumentNullException(nameof(viewContext));
			}
			if (animationFactory == null)
			{
				throw new ArgumentNullException(nameof(animationFactory));
			}

			// The constructor takes the UI controller first and the container last, around the
			// method's own arguments; animationContext is passed on without a check.
			return new ViewSystemFactory(
				Resolve<IGameUIController>(),
				animationFactory,
				stateContext,
				gameContext,
				viewContext,
				animationContext,
				Resolve<IDependencyInjection>());
		}

		/// <see cref="IGameplayFactory.CreateAnimationSystemFactory(IGameplayAnimationFactory, IRandomGenerator, IGameplayOptions, AnimationContext, GameContext, StateContext, ViewContext)"/>
		public IAnimationSystemFactory CreateAnimationSystemFactory(IGameplayAnimationFactory animationFactory,
			IRandomGenerator viewRandomGenerator,
			IGameplayOptions options,
			AnimationContext animationContext,
			GameContext gameContext,
			StateContext stateContext,
			ViewContext viewContext)
		{
			if (animationContext == null)
			{
				throw new ArgumentNullException(nameof(animationContext));
			}
			if (gameContext == null)
			{
				throw new ArgumentNullException(nameof(gameContext));
			}
			if (animationFactory == null)
			{
				throw new ArgumentNullException(nameof(animationFactory));
			}

			// AnimationSystemFactory takes options before the random generator, the reverse of
			// this method's parameter order. It also receives the gameplay error handler resolved
			// from the container.
			return new AnimationSystemFactory(animationFactory,
				options,
				viewRandomGenerator,
				Resolve<IGameplayErrorHandler>(),
				Resolve<IDependencyInjection>(),
				animationContext,
				gameContext,
				stateContext,
				viewContext);
		}

		/// <see cref="IGameplayFactory.CreateSystems(string)"/>
		public Entitas.Systems CreateSystems(string name)
		{
			// Feature is an Entitas Systems subclass, so the caller gets an empty, named systems
			// group to add systems to.
			return new Feature(name);
		}

		/// <see cref="IGameplayFactory.CreateEntity(GameContext)"/>
		public IEntityFactory CreateEntity(GameContext gameContext)
		{
			if (gameContext == null)
			{
				throw new ArgumentNullException(nameof(gameContext));
			}

			// Returns a new entity factory bound to the given game context on each call.
			return new EntityFactory(gameContext);
		}

		/// <see cref="IGameplayFactory.CreateGameplayAnimation()"/>
		public IGameplayAnimationFactory CreateGameplayAnimation()
		{
			// Despite the Create prefix, this method and CreateGameplaySoundFactory resolve from
			// the container, so whether a call yields a new instance depends on the container's
			// registrations.
			return Resolve<IGameplayAnimationFactory>();
		}

		/// <see cref="IGameplayFactory.CreateGameplaySoundFactory()"/>
		public IGameplaySoundFactory CreateGameplaySoundFactory()
		{
			return Resolve<IGameplaySoundFactory>();
		}

		/// <summary>
		/// This class declares no fields of its own, so there is nothing to release here.
		/// </summary>
		protected override void DoManagedDispose()
		{
		}
	}
}
