/*
 * Builds the swap feature from the factory by adding four systems in order: position exchange,
 * color matching, swap verification and matched-element removal. Entitas Feature runs its systems
 * in the order they are added.
 */
using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Swap
{
    /// <summary>
    /// Фича замены двух элементов игрового поля.
    /// </summary>
    public class SwapFeature : Feature, ISwapFeature
    {
        public SwapFeature([NotNull] IGameSystemFactory gameFactory) : base("Swap System")
        {
            if (gameFactory == null)
                throw new ArgumentNullException(nameof(gameFactory));

            Init(gameFactory);
        }

        private void Init(IGameSystemFactory gameFactory)
        {
            Add(gameFactory.CreateSwap());

            // Kept after the position exchange and before the verify step, which reads each
            // element's Matched component.
            Add(gameFactory.CreateMatchByColor(true));

            Add(gameFactory.CreateSwapVerifySystem());
            Add(gameFactory.CreateMatchedRemove());
        }
    }
}
