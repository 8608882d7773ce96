/*
 * Releases a follower view from the object manager when its view entity is destroyed. This system
 * reacts to view entities that carry Follower, View and Destroyed together. The Follower flag on
 * the view entity is set by the attach system, so only views that were attached reach here.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component.Manager;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Follow
{
  public class FollowerViewDetachSystem :
    RemoveSystemBase<ViewEntity>, IFollowerViewDetachSystem
  {
    private IObjectManager _objectManager;

    public FollowerViewDetachSystem(
      [NotNull] IObjectManager objectManager,
      [NotNull] ViewContext viewContext)
      : base((viewContext ?? throw new ArgumentNullException(nameof(viewContext))),
          ViewMatcher.AllOf(ViewMatcher.Follower, ViewMatcher.View))
    {
      if (objectManager == null)
        throw new ArgumentNullException(nameof(objectManager));

      _objectManager = objectManager;
    }

    protected override Entitas.ICollector<ViewEntity> GetTrigger(Entitas.IContext<ViewEntity> context) =>
      context.CreateCollector(ViewMatcher.AllOf(ViewMatcher.Follower, ViewMatcher.View, ViewMatcher.Destroyed));

    protected override bool Filter(ViewEntity entity) =>
      entity.isFollower && entity.hasView && entity.isDestroyed;

    protected override void DoExecute(IReadOnlyList<ViewEntity> entities)
    {
      var objectManager = _objectManager;
      for (int i = 0, count = entities.Count; i < count; i++)
      {
        var entity = entities[i];
        var element = entity.view.gameObject;

        // A destroyed view whose game object is null is logged and left out of Unfollow.
        if (element != null)
        {
          objectManager.Unfollow(element);
        }
        else
        {
          LogWarn("Expected view not found at " + entity);
        }
      }
    }
  }
}
