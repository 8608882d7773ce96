/*
 * State-context component that pairs a coin count with a board position. Event(EventTarget.Any)
 * has Entitas generate listeners that are notified when any entity receives it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Coin
{
    [StateAttribute]
    [Event(EventTarget.Any)]
    public class BonusCoinsComponent : IComponent
    {
        public int coins;
        public Position position;

        public override string ToString()
        {
            return $"BonusCoins{{coins={coins}, position={position}}}";
        }
    }
}
