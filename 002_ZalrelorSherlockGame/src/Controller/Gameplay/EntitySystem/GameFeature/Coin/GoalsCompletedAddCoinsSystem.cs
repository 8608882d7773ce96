/*
 * Grants the level's base coins once goals are completed. The system reacts to the state's
 * GameState component, keeps only entities whose current state is GoalsCompleted, and creates a
 * CollectedCoins entity. Its level part is the configured coins per level, scaled for the harder
 * difficulties, and its bonus part is 0.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Options;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Coin
{
    using GameState = Zalrelor.Sherlock.Game.Controller.Gameplay.GameState;

    public class GoalsCompletedAddCoinsSystem : ReactiveSystem<StateEntity>, IGoalsCompletedAddCoinsSystem
    {
        private IOptions _options;
        private IGameParams _gameParams;

        private StateContext _stateContext;

        public GoalsCompletedAddCoinsSystem([NotNull] IGameParams gameParams,
            [NotNull] IOptions options,
            [NotNull] StateContext stateContext)
            : base(stateContext ?? throw new ArgumentNullException(nameof(stateContext)))
        {
            if (gameParams == null)
            {
                throw new ArgumentNullException(nameof(gameParams));
            }

            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            _gameParams = gameParams;
            _options = options;
            _stateContext = stateContext;
        }

        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context)
        {
            // Reacts to the GameState component; Filter then narrows the batch to GoalsCompleted.
            return context.CreateCollector(StateMatcher.GameState);
        }

        protected override bool Filter(StateEntity entity)
        {
            return entity.hasGameState && entity.gameState.current == GameState.GoalsCompleted;
        }

        protected override void Execute(List<StateEntity> entities)
        {
            // The batch contents are not read, so one call grants coins at most once however many
            // entities matched.
            var state = _stateContext;
            var gameParams = _gameParams;
            var options = _options;

            // Coins are granted only while no CollectedCoins exists, so a repeated GoalsCompleted,
            // or coins already banked by CoinCountingSystem, leaves the totals untouched.
            if (!state.hasCollectedCoins)
            {
                var coins = options.coinsPerLevel;

                // Hard and hardest levels multiply the base, e.g. 10 coins with a multiplier of
                // 2 gives 20.
                switch (gameParams.difficulty)
                {
                    // Other difficulties keep the base value, for example 10 coins per level stay
                    // 10.
                    case LevelDifficulty.Hard:
                    case LevelDifficulty.Hardest:
                        coins *= options.coinsLevelDifficultyMultiplier;
                        break;
                }

                // The bonus part starts at 0 and is raised later by CoinCountingSystem through
                // ReplaceCollectedCoins.
                state.CreateEntity().AddCollectedCoins(coins, 0);
            }
        }
    }
}
