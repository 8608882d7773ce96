/*
 * Groups two systems from the supplied factory into one named feature, which runs them in the
 * order they were added: the combo system first, then the swap-marker removal system.
 */
using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match.Combo {
    public class MatchComboFeature : Feature, IMatchComboFeature
    {

        public MatchComboFeature([NotNull] IGameSystemFactory gameFactory) : base ("Match combo System")
        {
            if (gameFactory == null)
                throw new ArgumentNullException(nameof(gameFactory));
            
            Init(gameFactory);
        }
        
        private void Init(IGameSystemFactory gameFactory)
        {
            Add(gameFactory.CreateMatchCombo());
            Add(gameFactory.CreateSwapMarkerRemove());
        }

    }
}
