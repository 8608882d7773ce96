/*
 * Declares one call that ends a game, given a finish handler, a moves count, bonus coins and a
 * FinishGameReason.
 */
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public interface IGameplayFinisher
    {
        void FinishGame([NotNull] IFinishGameHandler handler, int moves, int bonusCoins, FinishGameReason reason);
    }
}
