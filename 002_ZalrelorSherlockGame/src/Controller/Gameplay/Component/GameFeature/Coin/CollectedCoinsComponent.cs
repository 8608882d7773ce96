/*
 * Unique state-context component, so at most one entity holds it. It stores the level and bonus
 * coin counts as two separate integers.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Coin
{
    [StateAttribute]
    [Unique]
    public class CollectedCoinsComponent : IComponent
    {
        public int level;
        public int bonus;
        
        public override string ToString()
        {
            return $"CollectedCoins{{level={level}, bonus={bonus}}}";
        }
    }
}
