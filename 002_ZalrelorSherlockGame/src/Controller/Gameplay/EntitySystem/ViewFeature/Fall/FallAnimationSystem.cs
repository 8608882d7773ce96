/*
 * A reactive system that starts fall animations for game entities that have a falling path and a
 * created view. It skips entities that are destroyed or whose fall animation is locked. For each
 * valid path, it removes FallingPath, sets isFallAnimation and hands the view and path to the fall
 * stack, keyed by the column of the first path node. The completion callback clears
 * isFallAnimation and calls MatchDemand on the entity. Newly added elements need at least one path
 * node and are staggered per column. Existing elements need at least two nodes and start
 * immediately. TearDown disposes the stack.
 */
using System;
using System.Collections.Generic;

using Entitas;
using JetBrains.Annotations;

using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Fall
{
    /// <summary>
    /// Система анимации падения объектов.
    /// </summary>
    public class FallAnimationSystem : ReactiveSystemBase<GameEntity>, IFallAnimationSystem
    {
        #region Field

        /// <summary>
        /// Стек анимаций.
        /// </summary>
        private IFallAnimationStack _animationStack;

        /// <summary>
        /// Контекст представления.
        /// </summary>
        private ViewContext _viewContext;

        #endregion

        #region Constructors

        public FallAnimationSystem(
            [NotNull] IFallAnimationStack fallAnimationStack
            , [NotNull] GameContext gameContext
            , [NotNull] ViewContext viewContext
        )
            : base(gameContext)
        {
            if (fallAnimationStack == null) throw new ArgumentNullException(nameof(fallAnimationStack));
            if (viewContext == null) throw new ArgumentNullException(nameof(viewContext));

            this._animationStack = fallAnimationStack;
            this._viewContext = viewContext;
        }

        #endregion

        /// <summary>
        /// Disposes the stack and drops it; Execute after this would have no stack to use.
        /// </summary>
        public void TearDown()
        {
            this._animationStack?.Dispose();
            this._animationStack = null;
        }

        #region ReactiveSystem members

        /// <summary>
        /// Collects entities once they have FallingPath and ViewElement without
        /// FallAnimationLocked.
        /// </summary>
        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(
                GameMatcher.AllOf(
                    GameMatcher.FallingPath
                    , GameMatcher.ViewElement
                ).NoneOf(
                    GameMatcher.FallAnimationLocked
                )
            );
        }

        protected override bool Filter(GameEntity entity)
        {
            // Adds the checks the matcher cannot express: the view must be created and the entity
            // not destroyed.
            return entity.hasFallingPath
                && entity.hasViewElement
                && entity.viewElement.isCreated
                && !entity.isDestroyed
                && !entity.isFallAnimationLocked
            ;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            var viewContext = this._viewContext;

            var count = entities.Count;
            for (int i = 0; i < count; i++)
            {
                var entity = entities[i];

                var fallingPath = entity.fallingPath.value;
                if (fallingPath == null)
                {
                    continue;
                }

                var isAdded = entity.fallingPath.isAdded;
                // Existing elements need a path of at least two nodes, while added ones need only
                // one.
                if (!isAdded && fallingPath.Length < 2)
                {
                    continue;
                }

                if (isAdded && fallingPath.Length < 1)
                {
                    continue;
                }

                var elementView = entity.GetView(viewContext);
                if (elementView == null)
                {
                    continue;
                }

                // The first node's x decides which column's stagger queue the fall joins.
                var column = fallingPath[0].pos.x;
                // Removing the path hands it off, so the entity stops matching the trigger until a
                // new path is added.
                entity.RemoveFallingPath();
                entity.isFallAnimation = true;

                // isAdded is passed for both isAdded and withDelay, so only newly added elements
                // are delayed behind earlier falls in their column.
                this._animationStack.AddFallAnimation(column, elementView, fallingPath, isAdded, isAdded,
                                                      (r) => OnAnimationCompleted(r, entity)
                );
            }
        }

        /// <summary>
        /// An error is logged but does not stop the cleanup: the flag is still cleared and
        /// MatchDemand still called.
        /// </summary>
        private void OnAnimationCompleted(ITaskResult<ITask<Object>, Object> result, GameEntity e)
        {
            if (result.error != null)
            {
                this.LogError(result.error.ToString());
            }

            e.isFallAnimation = false;
            e.MatchDemand();
        }

        #endregion
    }
}
