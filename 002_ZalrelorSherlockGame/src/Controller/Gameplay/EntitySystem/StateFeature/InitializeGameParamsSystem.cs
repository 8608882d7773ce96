/*
 * Turns the level's game parameters into state entities once, at initialization. It creates one
 * entity each for the level number, the goals and the moves state, plus an optional color
 * probability entity. It then adds one entity for each selected passive booster. The Moves and
 * Bombs boosters take their counts from the options. Non-passive boosters are skipped, and an
 * unexpected passive type is logged as an error.
 */
using System;
using Entitas;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Options;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature
{
    public class InitializeGameParamsSystem : SystemBase, IInitializeGameParamsSystem
    {
        private IOptions _options;
        private IGameParams _gameParams;
        private StateContext _stateContext;

        public InitializeGameParamsSystem([NotNull] IOptions options,
                                          [NotNull] IGameParams gameParams,
                                          [NotNull] StateContext stateContext)
        {
            if (options == null) throw new ArgumentNullException(nameof(options));
            if (gameParams == null) throw new ArgumentNullException(nameof(gameParams));
            if (stateContext == null) throw new ArgumentNullException(nameof(stateContext));

            _options = options;
            _gameParams = gameParams;
            _stateContext = stateContext;
        }

        public void Initialize()
        {
            var options = _options;
            var gameParams = _gameParams;
            var context = _stateContext;

            context.CreateEntity()
                   .AddLevel(gameParams.levelNum);

            context.CreateEntity()
                   .AddGoals(gameParams.goals);

            // The moves state starts from the level's move count, with its other three values at
            // zero.
            context.CreateEntity()
                   .AddMovesState(gameParams.movesCount, 0, 0, 0);

            // No color probability entity exists when the set is null, so readers of that
            // component must handle it being absent.
            if (gameParams.colorProbabilitySet != null)
                context.CreateEntity()
                       .AddColorProbability(gameParams.colorProbabilitySet);

            var boosters = gameParams.selectedBoosters;
            // Each list entry is handled separately, so a booster listed twice gets two entities.
            var totalLength = boosters.Count;
            for (var i = 0; i < totalLength; ++i)
            {
                var booster = boosters[i];
                // Boosters that are not passive produce no entity in this system.
                if (booster.IsPassive())
                {
                    switch (booster)
                    {
                        case BoosterType.Moves:
                            CreatePassiveBoosterEntity()
                               .AddPassiveBoosterMoves(options.passiveBoosterMovesCount);
                            break;

                        case BoosterType.Rainbow:
                            // Rainbow is a flag component with no value, so unlike Moves and Bombs
                            // it reads nothing from the options.
                            CreatePassiveBoosterEntity()
                               .isPassiveBoosterRainbow = true;
                            break;

                        case BoosterType.Bombs:
                            CreatePassiveBoosterEntity()
                               .AddPassiveBoosterBombs(options.passiveBoosterBombsCount);
                            break;

                        // A passive type other than Moves, Rainbow or Bombs gets no entity; it is
                        // logged and the loop continues.
                        default:
                            LogError($"Invalid passive booster type: {booster}");
                            break;
                    }
                }
            }
        }

        private StateEntity CreatePassiveBoosterEntity()
        {
            return _stateContext.CreateEntity();
        }
    }
}
