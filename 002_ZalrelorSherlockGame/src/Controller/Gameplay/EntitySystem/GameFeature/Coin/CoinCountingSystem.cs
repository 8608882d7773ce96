/*
 * Banks bonus coins for combo elements that become collected while the game is in the bonus
 * activation state. GetTrigger builds one group per component type that implements
 * IComboComponent, pairs each with CollectedComponentIndex, excludes destroyed entities, and keeps
 * the combo indices for Filter. Execute turns each combo type into a coin amount from the options,
 * adds it to the bonus part of the state's CollectedCoins, and creates a BonusCoins entity at the
 * element's position.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Coin;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Model.Options;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Coin
{
    public class CoinCountingSystem : ReactiveSystemBase<GameEntity>, ICoinCountingSystem
    {
        /// <summary>
        /// Used as a raw component index next to each combo index in the group matchers; Filter
        /// checks isCollected directly as well.
        /// </summary>
        private const int CollectedComponentIndex = 21;

        private IOptions _options;

        private StateContext _stateContext;
        /// <summary>
        /// Filled by GetTrigger and read by Filter, so GetTrigger must have run before any entity
        /// is filtered.
        /// </summary>
        private int[] _comboIndices;

        public CoinCountingSystem([NotNull] IOptions options,
            [NotNull] StateContext stateContext,
            [NotNull] GameContext gameContext)
            : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            if (stateContext == null)
            {
                throw new ArgumentNullException(nameof(stateContext));
            }

            _options = options;
            _stateContext = stateContext;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            var comboIndices = _comboIndices = context.FindImplIndices<Component.GameFeature.Match.Combo.IComboComponent>();
            var count = comboIndices.Length;
            var groups = new IGroup<GameEntity>[count];
            var groupEvents = new GroupEvent[count];

            for (var i = 0; i < count; i++)
            {
                groups[i] = context.GetGroup(GameMatcher.AllOf(comboIndices[i], CollectedComponentIndex)
                    .NoneOf(GameMatcher.Destroyed));
                // Every group listens for Added, so an entity is gathered when it enters a group
                // by holding both the combo component and the other index.
                groupEvents[i] = GroupEvent.Added;
            }

            return new Collector<GameEntity>(groups, groupEvents);
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.HasAnyComponent(_comboIndices) && entity.isCollected && !entity.isDestroyed;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            var options = _options;
            var state = _stateContext;

            int count = entities.Count;

            // Outside the bonus activation state the batch is ignored and no coins are counted.
            if (state.IsBonusActivationState())
            {
                for (int i = 0; i < count; i++)
                {
                    var entity = entities[i];
                    var comboType = entity.GetComboType();

                    // A default combo type means no combo type was found on the entity, so nothing
                    // is banked and a warning is logged.
                    if (comboType != default)
                    {
                        var coinsToBank = options.GetCoinsByComboType(comboType);

                        // Only the bonus part grows: for example, level 30 and bonus 5 with a
                        // combo worth 4 becomes level 30 and bonus 9.
                        if (state.hasCollectedCoins)
                        {
                            state.ReplaceCollectedCoins(state.collectedCoins.level, state.collectedCoins.bonus + coinsToBank);
                        }
                        else
                        {
                            // The first banked combo creates CollectedCoins with a level part of
                            // 0, after which GoalsCompletedAddCoinsSystem adds no level coins,
                            // since it acts only while no CollectedCoins exists.
                            state.CreateEntity().AddCollectedCoins(0, coinsToBank);
                        }

                        // Coins are banked even without a position; only the BonusCoins entity
                        // needs one.
                        if (entity.hasPosition)
                        {
                            state.CreateEntity().AddBonusCoins(coinsToBank, entity.position.value);
                        }
                        else
                        {
                            LogWarn($"Activated combo has no position: {entity}");
                        }
                    }
                    else
                    {
                        LogWarn($"Invalid combo type: {entity}");
                    }
                }
            }
        }
    }
}
