/*
 * Holds an inspector-configured link between one animation id, a sound effect and its parameters,
 * exposed read-only to other code. Disposal resets the values to None and to the default
 * parameters.
 */
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.View;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Gameplay.Elements
{
    public class AnimationToSoundEffectCoupling : DisposableEntityBehaviour, IAnimationToSoundEffectCoupling
    {
        [SerializeField]
        private AnimationId _animationId;

        [SerializeField]
        private SoundEffect _soundEffect;

        [SerializeField]
        private SoundEffectParams _soundEffectParams;

        public AnimationId animationId => _animationId;

        public SoundEffect soundEffect => _soundEffect;

        public SoundEffectParams soundEffectParams => _soundEffectParams;

        protected override void DoManagedDispose()
        {
            // After disposal, readers see None and default values instead of the configured ones.
            _animationId = AnimationId.None;
            _soundEffect = SoundEffect.None;
            _soundEffectParams = default;
        }
    }
}
