/*
 * Game-context component that holds a linked int id and an isSource bool. ToString prints both,
 * converting the bool with ToString().
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Swap
{
    [Game]
    public class SwapIntentComponent : IComponent
    {
        public int linkedId;
        public bool isSource;

        public override string ToString() =>
            $"SwapIntent{{linkedId={this.linkedId}, isSource={this.isSource.ToString()}}}";
    }
}
