/*
 * Marks the view entity of each combo match with a lock flag that lasts from Execute to the next
 * Cleanup. Execute reacts to the same position-plus-combo-intent trigger as the combo collect
 * animation system and sets the lock on the combo's view entity. Cleanup then clears the flag on
 * every view entity in the lock group, so each lock lasts only until that point.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Collect
{
    public class ComboMatchCollectDeferViewCreationSystem : ReactiveSystemBase<GameEntity>,
        IComboMatchCollectDeferViewCreationSystem
    {
        /// <summary>
        /// This snapshot is used by Cleanup, because clearing the flag takes each entity out of the
        /// lock group while the loop runs.
        /// </summary>
        private System.Collections.Generic.List<ViewEntity> _buffer;
        private ViewContext _viewContext;
        private IGroup<ViewEntity> _lockGroup;

        public ComboMatchCollectDeferViewCreationSystem(
            [NotNull] GameContext gameContext,
            [NotNull] ViewContext viewContext) : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            _viewContext = viewContext ?? throw new ArgumentNullException(nameof(viewContext));
            // This group holds the view entities that currently carry the lock flag and is read
            // only in Cleanup.
            _lockGroup = viewContext.GetGroup(ViewMatcher.ComboElementCollectAnimationLock);
            _buffer = new System.Collections.Generic.List<ViewEntity>();
        }

        public void Cleanup()
        {
            var viewEntities = _lockGroup.GetEntities(_buffer);
            for (int i = viewEntities.Count, j = 0; j < i; j++)
            {
                viewEntities[j].isComboElementCollectAnimationLock = false;
            }

            // GetEntities returned _buffer itself, so clearing it here empties the shared buffer
            // for the next Cleanup.
            viewEntities.Clear();
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.AllOf(
                GameMatcher.Position, GameMatcher.ComboMatchCollectAnimationIntent));
        }

        protected override bool Filter(GameEntity entity)
        {
            // The components are checked again because they may have been removed after
            // collection.
            return entity.hasPosition && entity.hasComboMatchCollectAnimationIntent;
        }

        protected override void Execute(System.Collections.Generic.List<GameEntity> entities)
        {
            var viewContext = _viewContext;

            for (int i = 0, count = entities.Count; i < count; i++)
            {
                var entity = entities[i];

                var viewEntity = entity.FindViewEntity(viewContext, "Execute");

                // A combo with no view entity gets no lock.
                if (viewEntity != null)
                {
                    viewEntity.isComboElementCollectAnimationLock = true;
                }
            }
        }
    }
}
