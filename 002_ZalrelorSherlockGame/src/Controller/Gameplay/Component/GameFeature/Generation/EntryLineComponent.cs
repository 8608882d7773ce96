/*
 * Game-context component that holds a single int field x. ToString prints it as EntryLine{x}.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Generation
{
    [Game]
    public class EntryLineComponent : IComponent
    {
        public int x;

        public override string ToString() =>
            $"EntryLine{{" + this.x + "}";
    }
}
