using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Hit
{
    [StateAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class RadialExplosionWaveComponent : IComponent
    {
        public override string ToString()
        {
            return "RadialExplosionWave";
        }
    }
}
