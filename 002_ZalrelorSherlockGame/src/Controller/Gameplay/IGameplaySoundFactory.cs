/*
 * Declares a sound factory that is set up with a ViewContext. It plays effects with a
 * simultaneous-run limit defaulting to 0 and creates sound effects tied to a sound entity id.
 */
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Sound;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public interface IGameplaySoundFactory : IFactory
    {
        void Setup([NotNull] ViewContext viewContext);

        void PlaySoundEffect(SoundEffect soundEffect, int runAtSameTimeLimit = 0);

        IGameplaySoundEffect CreateGameplaySoundEffect(SoundEffect soundEffect, int soundEntityId);
    }
}
