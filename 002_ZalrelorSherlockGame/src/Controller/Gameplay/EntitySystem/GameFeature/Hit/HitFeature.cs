/*
 * Bundles the hit systems into one feature. The top-down hit system is added before the hit
 * system, so Hit components it hands out are applied later in the same pass.
 */
using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Hit
{
  public class HitFeature : Feature, IHitFeature
  {
    public HitFeature([NotNull] IGameSystemFactory gameFactory) : base("Hit feature")
    {
      if (gameFactory == null)
      {
        throw new ArgumentNullException(nameof(gameFactory));
      }

      Init(gameFactory);
    }
    
    private void Init(IGameSystemFactory gameFactory)
    {
      Add(gameFactory.CreateTopDownHit());
      Add(gameFactory.CreateHit());
    }
  }
}
