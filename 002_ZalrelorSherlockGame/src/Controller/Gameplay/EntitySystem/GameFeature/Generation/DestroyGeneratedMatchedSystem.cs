/*
 * Resolves each generated crystal after a match check: an unmatched crystal stays and the entity
 * it was generated for is destroyed, while a matched crystal is destroyed and that entity returns
 * to the field as a normal field element. Each generated entity with a position holds the id of
 * the linked entity in its Generated component.
 */
using UnityEngine;
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Entitas;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Generation
{
	public class DestroyGeneratedMatchedSystem : SystemBase, IDestroyGeneratedMatchedSystem
	{
		public DestroyGeneratedMatchedSystem([NotNull] GameContext gameContext)
		{
			if (gameContext == null)
				throw new ArgumentNullException(nameof(gameContext));

			_gameContext = gameContext;
			_generated = _gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.Generated, GameMatcher.Position).NoneOf(
				GameMatcher.Destroyed,
				GameMatcher.RandomElement));
			_generatedBuffer = new System.Collections.Generic.List<GameEntity>();
		}

		public void Execute()
		{
			// Copies the group into a reusable buffer because removing Generated or setting
			// Destroyed takes entities out of the group, which would break iteration over the
			// group itself.
			var entities = _generated.GetEntities(_generatedBuffer);

			for (int i = 0, count = entities.Count; i < count; i++)
			{
				var entity = entities[i];
				// The linked entity is looked up by id and may be missing, in which case only a
				// warning is logged.
				var elementEntity = _gameContext.GetEntityWithId(entity.generated.entityId);

				if (!entity.hasMatched)
				{
					entity.RemoveGenerated();

					if (elementEntity != null)
						elementEntity.isDestroyed = true;
					else
						Zalrelor.UnityCoreLib.Core.Logger.ULog.Warn($"Random element for {entity.position.value} hasn't been found!");
				}
				else
				{
					// Разрушаем сам Crystal
					entity.isDestroyed = true;
					// Отмечаем что это обработанный матч
					entity.isGeneratedDestroyed = true;

					if (elementEntity != null)
					{
						// Помечаем RandomElement как обычный Element
						elementEntity.RemoveGenerated();
						elementEntity.isFieldElement = true;
					}
					else
						Zalrelor.UnityCoreLib.Core.Logger.ULog.Warn($"Random element for {entity.position.value} hasn't been found!");
				}
			}

			_generatedBuffer.Clear();
		}

		[NotNull]
		private readonly GameContext _gameContext;
		private IGroup<GameEntity> _generated;
		private System.Collections.Generic.List<GameEntity> _generatedBuffer;
	}
}
