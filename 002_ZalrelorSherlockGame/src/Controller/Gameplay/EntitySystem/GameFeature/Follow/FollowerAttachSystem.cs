/*
 * Pairs each newly positioned follower with the main-layer element on its cell by giving both a
 * FollowLink. The main element stores the follower's id, and the follower stores the main
 * element's id. FollowerPositionUpdateSystem later uses the main element's link to keep the
 * follower on its cell.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Follow
{
    public class FollowerAttachSystem : ReactiveSystemBase<GameEntity>, IFollowerAttachSystem
    {
        private GameContext _gameContext;

        public FollowerAttachSystem([NotNull] GameContext gameContext)
            : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            _gameContext = gameContext;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Follower, GameMatcher.Position)
                .NoneOf(GameMatcher.FollowLink));
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasPosition && entity.isFollower && !entity.hasFollowLink;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            var count = entities.Count;
            var gameContext = _gameContext;

            for (var i = 0; i < count; i++)
            {
                var follower = entities[i];
                var pos = follower.position.value;
                var mainElement = gameContext.GetMainLayerElementAtPos(pos);
                // A follower on a cell with no main-layer element stays unlinked and is handled
                // again only if the collector picks it up again.
                if (mainElement != null)
                {
                    var followerModelId = mainElement.GetId();
                    var id = follower.GetId();

                    mainElement.AddFollowLink(id);
                    follower.AddFollowLink(followerModelId);
                }
            }
        }
    }
}
