/*
 * Removes swap input entities already flagged Destroyed: each Execute call destroys every input
 * entity that has both SwapInput and Destroyed.
 */
using System;
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Shuffle
{
    /// <summary>
    /// Система, очищающая ввод обмена.
    /// </summary>
    public class SwapInputClearSystem : ISwapInputClearSystem
    {
        private readonly IGroup<InputEntity> _swapInputs;

        private readonly List<InputEntity> _inputCache;

        public SwapInputClearSystem([NotNull] InputContext inputContext)
        {
            if (inputContext == null)
                throw new ArgumentNullException(nameof(inputContext));

            _swapInputs = inputContext.GetGroup(InputMatcher
                .AllOf(
                    InputMatcher.SwapInput,
                    InputMatcher.Destroyed));

            _inputCache = new List<InputEntity>();
        }

        public void Execute()
        {
            // The group is copied first because destroying an entity removes it from the group,
            // which would change the collection during the loop.
            var inputs = _swapInputs.GetEntities(_inputCache);
            var l = inputs.Count;
            for (var i = 0; i < l; i++)
                inputs[i].Destroy();

            _inputCache.Clear();
        }
    }
}
