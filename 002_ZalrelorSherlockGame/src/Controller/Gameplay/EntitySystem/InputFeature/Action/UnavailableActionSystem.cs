/*
 * Plays the unavailable-action sound for input entities flagged UnavailableAction. The collector
 * picks up each entity when the flag is set, and Execute plays one sound per entity and then
 * clears the flag.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Audio;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.Action
{
    public class UnavailableActionSystem : ReactiveSystemBase<InputEntity>, IUnavailableActionSystem
    {
        private IGameplaySoundFactory _gameplaySoundFactory;

        public UnavailableActionSystem([NotNull] IGameplaySoundFactory gameplaySoundFactory, [NotNull] InputContext inputContext) : base(inputContext ?? throw new ArgumentNullException(nameof(inputContext)))
        {
            if (gameplaySoundFactory == null)
                throw new ArgumentNullException(nameof(gameplaySoundFactory));

            _gameplaySoundFactory = gameplaySoundFactory;
        }

        protected override Entitas.ICollector<InputEntity> GetTrigger(Entitas.IContext<InputEntity> context)
        {
            return context.CreateCollector(InputMatcher.AllOf(InputMatcher.UnavailableAction));
        }

        protected override bool Filter(InputEntity entity)
        {
            // Rechecked so that an entity whose flag was cleared after collection plays no sound.
            return entity.isUnavailableAction;
        }

        protected override void Execute(List<InputEntity> entities)
        {
            var soundFactory = _gameplaySoundFactory;
            for (int i = entities.Count, j = 0; j < i; j++)
            {
                var input = entities[j];
                soundFactory.PlaySoundEffect(SoundEffect.UnavailableAction, 0);
                // Clearing the flag lets a later raise of it on this same entity be collected
                // again and play the sound again.
                input.isUnavailableAction = false;
            }
        }
    }
}
