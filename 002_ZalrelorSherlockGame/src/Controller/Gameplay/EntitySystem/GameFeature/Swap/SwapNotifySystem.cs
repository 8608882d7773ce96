/*
 * Fires an optional trigger when a swap succeeds. When a trigger is supplied, Initialize
 * subscribes to the group of positioned entities that have both SwapIntent and SwapSucceed. Each
 * entity entering that group invokes the trigger if it is the source side. TearDown removes the
 * subscription.
 */
using System;
using Entitas;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Swap
{
    /// <summary>
    /// Тригерит завершение свапа.
    /// </summary>
    public class SwapNotifySystem : SystemBase, ISwapNotifySystem
    {
        private GameContext _gameContext;

        private ITriggerable _swapTrigger;

        private Entitas.IGroup<GameEntity> _swapGroup;

        public SwapNotifySystem([NotNull] GameContext gameContext, [CanBeNull]ITriggerable swapTrigger)
        {
            _gameContext = gameContext ?? throw new ArgumentNullException(nameof(gameContext));
            // May be null. In that case Initialize subscribes to nothing and the system does
            // nothing.
            _swapTrigger = swapTrigger;
        }

        public void Initialize()
        {
            if (_swapTrigger != null)
            {
                var swapGroup = _gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.SwapIntent, GameMatcher.SwapSucceed, GameMatcher.Position));
                swapGroup.OnEntityAdded += OnSwapEntityAdded;
                _swapGroup = swapGroup;
            }
        }

        private void OnSwapEntityAdded(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
        {
            // Both elements of a successful swap enter the group, so checking for the source side
            // makes the trigger fire once per swap rather than twice.
            if (entity.swapIntent.isSource)
            {
                _swapTrigger.Invoke();
            }
        }

        public void TearDown()
        {
            var swapGroup = _swapGroup;
            // Null when no trigger was given, in which case there is nothing to unsubscribe.
            if (swapGroup != null)
            {
                swapGroup.OnEntityAdded -= OnSwapEntityAdded;
            }
        }
    }
}
