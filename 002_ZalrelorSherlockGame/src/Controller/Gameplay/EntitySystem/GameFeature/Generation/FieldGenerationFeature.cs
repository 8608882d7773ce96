/*
 * Groups the field generation steps into one feature that runs only when isFieldGenerationIntent
 * is set on the state context. Its systems run in order: generate crystals for random elements
 * with match checking, match by color, resolve generated crystals that matched, and remove matched
 * entities. Execute repeats them through the base class while random elements without Generated or
 * Destroyed remain, since a matched crystal returns its element for another try.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match.MatchByColor;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Entitas;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Generation
{
	public class FieldGenerationFeature : MultiCycleFeature, IFieldGenerationFeature
	{
		public FieldGenerationFeature(
			[NotNull] IGameSystemFactory gameSystemFactory,
			[NotNull] StateContext stateContext,
			[NotNull] GameContext gameContext)
		{
			if (gameSystemFactory == null)
				throw new ArgumentNullException(nameof(gameSystemFactory));
			if (stateContext == null)
				throw new ArgumentNullException(nameof(stateContext));
			if (gameContext == null)
				throw new ArgumentNullException(nameof(gameContext));

			_stateContext = stateContext;

			Initialize(gameSystemFactory);

			_rndElementGroup = gameContext.GetGroup(
				GameMatcher.AllOf(GameMatcher.RandomElement).NoneOf(
					GameMatcher.Generated,
					GameMatcher.Destroyed));
		}

		public override void Initialize()
		{
			base.Initialize();
			// Setting the intent here makes the first Execute after initialization generate.
			_stateContext.isFieldGenerationIntent = true;
		}

		public override void Execute()
		{
			if (_stateContext.isFieldGenerationIntent)
			{
				_stateContext.isFieldGenerationIntent = false;

				if (IsCycleRequired())
				{
					base.Execute();

					// Random elements still pending after the base cycles get one more pass of
					// every system except match-by-color, so no new matches are checked; the base
					// handler is then called directly because this class's override does nothing.
					if (IsAnotherCycleRequired())
					{
						// Выполняем протухшие системы еще 1 раз
						var systems = _executeSystems;
						for (int i = 0, count = systems.Count; i < count; i++)
						{
							var system = systems[i];
							if (!(system is IMatchByColorSystem))
								system.Execute();
						}

						base.OnLoopLimitExceeded();
					}
				}
			}
		}

		protected override bool IsAnotherCycleRequired()
		{
			return IsCycleRequired();
		}

		protected override int GetMaxCyclesPerCall()
		{
			// One cycle fewer than the base allows, e.g. a base of 5 gives 4.
			return base.GetMaxCyclesPerCall() - 1;
		}

		protected override void OnLoopLimitExceeded()
		{
			// do nothing
		}

		private void Initialize([NotNull] IGameSystemFactory gameSystemFactory)
		{
			Add(gameSystemFactory.CreateGeneration(true));
			Add(gameSystemFactory.CreateMatchByColor(auxillary: true));
			Add(gameSystemFactory.CreateDestroyGeneratedMatched());
			Add(gameSystemFactory.CreateMatchedRemove());
		}

		private bool IsCycleRequired()
		{
			return _rndElementGroup.count > 0;
		}

		private readonly IGroup<GameEntity> _rndElementGroup;
		private StateContext _stateContext;
	}
}
