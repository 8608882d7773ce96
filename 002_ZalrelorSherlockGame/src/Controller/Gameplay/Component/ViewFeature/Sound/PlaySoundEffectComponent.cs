using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalrelor.Sherlock.Game.Controller.Audio;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Sound
{
    [ViewAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class PlaySoundEffectComponent : IComponent
    {
        public SoundEffect effect;
        public int runAtSameTimeLimit;

        public override string ToString()
        {
            return
                $"PlaySoundEffect{{effect={effect}, runAtSameTimeLimit={runAtSameTimeLimit}}}";
        }
    }
}
