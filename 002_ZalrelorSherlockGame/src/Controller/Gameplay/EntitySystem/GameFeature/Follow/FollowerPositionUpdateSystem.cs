/*
 * Keeps followers on the cell of the element they are linked to. Whenever a non-follower with a
 * FollowLink enters the group or has its Position replaced, the entity named by its link is moved
 * to the same cell. The links come from FollowerAttachSystem, where the main element stores the
 * follower's id.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Follow
{
    public class FollowerPositionUpdateSystem : ReactiveSystemBase<GameEntity>, IFollowerPositionUpdateSystem
    {
        private GameContext _gameContext;

        public FollowerPositionUpdateSystem([NotNull] GameContext gameContext)
            : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            _gameContext = gameContext;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.AllOf(GameMatcher.FollowLink, GameMatcher.Position)
                .NoneOf(GameMatcher.Follower));
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasPosition && entity.hasFollowLink && !entity.isFollower;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            var count = entities.Count;
            var gameContext = _gameContext;

            for (var i = 0; i < count; i++)
            {
                var baseElement = entities[i];
                var baseElementPos = baseElement.position.value;
                var followId = baseElement.followLink.elementId;
                // A link to an id that has no entity is skipped without error.
                var follower = gameContext.GetEntityWithId(followId);
                if (follower != null)
                {
                    var followerPos = follower.hasPosition ? follower.position.value : (Position?) null;
                    // The position is replaced only when it is missing or different, so an
                    // unchanged cell causes no Position replace on the follower.
                    if (followerPos == null || followerPos.Value != baseElementPos)
                    {
                        follower.ReplacePosition(baseElementPos);
                    }
                }
            }
        }
    }
}
