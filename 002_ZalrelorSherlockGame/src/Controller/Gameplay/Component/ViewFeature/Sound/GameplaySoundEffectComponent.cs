using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Sound;
using Zalrelor.Sherlock.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Sound
{
    [ViewAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class GameplaySoundEffectComponent : IComponent
    {
        public IGameplaySoundEffect sound;

        public override string ToString()
        {
            return $"GameplaySoundEffect{{{sound.GetDefaultStringRepresentation()}}}";
        }
    }
}
