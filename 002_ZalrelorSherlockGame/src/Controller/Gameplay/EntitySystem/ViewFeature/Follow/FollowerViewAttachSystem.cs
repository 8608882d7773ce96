/*
 * Attaches follower views to their master's view through the object manager. It runs when a game
 * entity carries FollowLink, Follower and a created ViewElement. The master is found by the link's
 * element id in the game context. Marking the follower's view entity isFollower is what lets the
 * detach system release it when that view is destroyed. The render position system skips followers
 * that have a link, so their on-screen position comes from the master instead.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Follow
{
  public class FollowerViewAttachSystem : ReactiveSystemBase<GameEntity>, IFollowerViewAttachSystem
  {
    private GameContext _gameContext;
    private ViewContext _viewContext;
    private IObjectManager _objectManager;

    public FollowerViewAttachSystem(
      [NotNull] IObjectManager objectManager,
      [NotNull] GameContext gameContext,
      [NotNull] ViewContext viewContext)
      : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
    {
      if (objectManager == null)
        throw new ArgumentNullException(nameof(objectManager));
      if (viewContext == null)
        throw new ArgumentNullException(nameof(viewContext));

      _gameContext = gameContext;
      _viewContext = viewContext;
      _objectManager = objectManager;
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context) =>
      context.CreateCollector(GameMatcher.AllOf(GameMatcher.FollowLink, GameMatcher.Follower, GameMatcher.ViewElement));

    protected override bool Filter(GameEntity entity) =>
      entity.hasFollowLink &&
      entity.hasViewElement && entity.viewElement.isCreated &&
      entity.isFollower;

    protected override void Execute(List<GameEntity> entities)
    {
      var gameContext = _gameContext;
      var viewContext = _viewContext;
      var objectManager = _objectManager;

      for (int i = 0, count = entities.Count; i < count; i++)
      {
        var entity = entities[i];

        var slaveViewEntity = entity.GetViewEntity(viewContext);
        // A missing slave view entity leaves slaveView null and goes to the warning branch.
        var slaveView = slaveViewEntity?.view.gameObject;

        var masterViewElemId = entity.followLink.elementId;
        var masterEntity = gameContext.GetEntityWithId(masterViewElemId);
        // A master that has no ViewElement counts as not found.
        var masterView = masterEntity != null && masterEntity.hasViewElement
          ? masterEntity.GetView(viewContext)
          : null;

        // Nothing is attached unless both views exist; the missing one is only logged.
        if (masterView != null && slaveView != null)
        {
          slaveViewEntity.isFollower = true;
          objectManager.Follow(masterView, slaveView);
        }
        else
        {
          if (masterView == null)
          {
            LogWarn("Master element view not found: " + masterViewElemId);
          }
          if (slaveView == null)
          {
            LogWarn("Slave element view not found");
          }
        }
      }
    }
  }
}
