/*
 * Field-less flag component registered in both the game and state contexts. ToString prints its
 * bare name.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Block
{
    [GameAttribute]
    [StateAttribute]
    public class ExplosiveWaveBlockComponent : IComponent
    {
        public override string ToString()
        {
            return $"ExplosiveWaveBlock";
        }
    }
}
