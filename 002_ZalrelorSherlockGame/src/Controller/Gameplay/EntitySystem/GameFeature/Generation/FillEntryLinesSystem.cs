/*
 * Spawns a random element in each column whose entry cell is free, tagging it with an EntryLine
 * for that column. It re-runs when an element joins the field, loses its position, or fall locking
 * ends, and does nothing without a field or while fall locking is on.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Entitas;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Generation
{
	public class FillEntryLinesSystem : ObservingSystem<GameEntity>, IFillEntryLinesSystem
	{
		public FillEntryLinesSystem(
			[NotNull] IEntityFactory entityFactory,
			[NotNull] GameContext context) :
			base(context ?? throw new ArgumentNullException(nameof(context)))
		{
			if (entityFactory == null)
				throw new ArgumentNullException(nameof(entityFactory));

			_gameContext = context;
			_entityFactory = entityFactory;
			_entryElements = context.GetGroup(GameMatcher.EntryLine);
		}

		protected override Support.IObserver<GameEntity> GetObserver(IContext<GameEntity> context)
		{
			return context.CreateObserver(
				GameMatcher.FieldElement.Added(),
				GameMatcher.Position.Removed(),
				GameMatcher.FallLocked.Removed());
		}

		protected override void DoExecute()
		{
			if (!_gameContext.hasField)
				return;

			if (_gameContext.isFallLocked)
				return;

			for (int i = 0, cnt = _gameContext.field.width; i < cnt; i++)
			{
				var y = _gameContext.GetEntryPositionY(i);
				// A Y of -1 means the column has no entry cell; a column that already holds an
				// entry-line entity is also skipped, so this system adds no second one.
				if (y != -1
					&& _gameContext.IsPositionAvailable(new Position(i, y), ElementQueryParams.None)
					&& !HasElementInColumn(i))
				{
					_entityFactory.CreateRandomElement()
						.AddEntryLine(i);
				}
			}
		}

		private bool HasElementInColumn(int x)
		{
			// Linear scan of all entry-line entities per column, so a field of width w costs w
			// passes over the group.
			foreach (var entry in _entryElements)
			{
				if (entry.entryLine.x == x)
					return true;
			}

			return false;
		}

		private readonly IEntityFactory _entityFactory;
		private readonly GameContext _gameContext;
		private readonly IGroup<GameEntity> _entryElements;
	}
}
