/*
 * Turns each random element into a concrete crystal whose color is drawn from the current color
 * probability set. The random element keeps a Generated link to the crystal and leaves the field;
 * a placed element passes its position to the crystal, while one still on an entry line is
 * destroyed and the crystal takes its entry line. Cleanup then destroys random elements still
 * linked and strips Generated from all entities.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Support.Random;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Entitas;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Generation
{
	public class GenerationSystem : GroupExecuteSystemBase<GameEntity>, IGenerationSystem
	{
		public GenerationSystem(
			[NotNull] IEntityFactory entityFactory,
			[NotNull] IContext<GameEntity> context,
			[NotNull] StateContext stateContext,
			[NotNull] IRandomGenerator random,
			bool checkMatch)
			: base(context ?? throw new ArgumentNullException(nameof(context)))
		{
			if (entityFactory == null)
				throw new ArgumentNullException(nameof(entityFactory));
			if (stateContext == null)
				throw new ArgumentNullException(nameof(stateContext));
			if (random == null)
				throw new ArgumentNullException(nameof(random));

			_entityFactory = entityFactory;
			_stateContext = stateContext;
			_random = random;
			_checkMatch = checkMatch;

			_generatedGroup = context.GetGroup(GameMatcher.Generated);
			_randomElements = context.GetGroup(GameMatcher.AllOf(GameMatcher.RandomElement, GameMatcher.Generated).NoneOf(GameMatcher.Destroyed));

			_buffer = new System.Collections.Generic.List<GameEntity>();
		}

		public override void Initialize()
		{
			base.Initialize();
			// The probability set is read once here, so later changes to it are not seen until the
			// next Initialize.
			_colorProbability = _stateContext.GetCurrentColorProbabilitySet();
		}

		public void Cleanup()
		{
			// Random elements still linked to a crystal are destroyed first, leaving the crystal;
			// the same buffer is then refilled with every Generated entity to drop the links.
			_randomElements.GetEntities(_buffer).MarkDestroyed();

			var generated = _generatedGroup.GetEntities(_buffer);
			for (int i = 0, cnt = generated.Count; i < cnt; i++)
			{
				var entity = generated[i];
				entity.RemoveGenerated();
			}

			_buffer.Clear();
		}

		protected override IGroup<GameEntity> GetExecuteGroup(IContext<GameEntity> context)
		{
			// Excluding Generated keeps an element from being generated twice until its link is
			// removed.
			return context.GetGroup(GameMatcher.AllOf(GameMatcher.RandomElement).NoneOf(
				GameMatcher.Destroyed,
				GameMatcher.Generated));
		}

		protected override void Execute(GameEntity randomElement)
		{
			var generated = _entityFactory.CreateCrystal(_random.GetRandomColor(_colorProbability));
			randomElement.AddGenerated(generated);
			randomElement.isFieldElement = false;

			if (randomElement.hasPosition)
			{
				generated.AddPosition(randomElement.position.value);
				// With checkMatch the new crystal is marked for a match check;
				// FieldGenerationFeature builds this system with true.
				if (_checkMatch)
					generated.MatchDemand(true);

				generated.isUpdateViewPosition = true; // Чтобы отрисовался символ, если необходимо
			}
			else if (randomElement.hasEntryLine)
			{
				randomElement.isDestroyed = true; // им тут не место, будем генерить потом с нуля
				generated.AddEntryLine(randomElement.entryLine.x);
			}
			else
			{
				LogWarn("Unexpected random element (no position, no entryLine)", nameof(Execute));
			}
		}

		private IEntityFactory _entityFactory;
		private IRandomGenerator _random;
		private StateContext _stateContext;
		private bool _checkMatch;
		private IProbabilitySet _colorProbability;
		private IGroup<GameEntity> _generatedGroup;
		private IGroup<GameEntity> _randomElements;
		private System.Collections.Generic.List<GameEntity> _buffer;
	}
}
