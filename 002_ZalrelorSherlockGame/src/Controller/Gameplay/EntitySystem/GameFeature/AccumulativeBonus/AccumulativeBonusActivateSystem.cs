/*
 * On each Execute, fires the accumulative bonus when the game is playing or out of moves and the
 * field is idle. A successful TryActivate either grants extra moves through a new state entity or
 * queues a combo build. A Rainbow or Dynamite bonus creates one state entity carrying an action,
 * the field-idle-affect and replace-element flags, a combo build, a disabled appear animation and
 * a target selection. Any other bonus type only logs an error and creates nothing.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Build;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Model.AccumulativeBonus;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;

using System;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.AccumulativeBonus
{
    using GameState = Zalrelor.Sherlock.Game.Controller.Gameplay.GameState;

    public class AccumulativeBonusActivateSystem : SystemBase, IAccumulativeBonusActivateSystem
    {
        private IOptions _options;
        private StateContext _stateContext;
        private GameContext _gameContext;
        private IAccumulativeBonus _accumulativeBonus;

        public AccumulativeBonusActivateSystem([NotNull] IOptions options,
                                               [NotNull] IAccumulativeBonus accumulativeBonus,
                                               [NotNull] GameContext gameContext,
                                               [NotNull] StateContext stateContext)
        {
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            if (accumulativeBonus == null)
            {
                throw new ArgumentNullException(nameof(accumulativeBonus));
            }

            if (stateContext == null)
            {
                throw new ArgumentNullException(nameof(stateContext));
            }

            _options = options;
            _stateContext = stateContext;
            _gameContext = gameContext;
            _accumulativeBonus = accumulativeBonus;
        }

        public void Execute()
        {
            // TryActivate is evaluated last, so it runs only after both the state check and the
            // idle check pass.
            if (_stateContext.IsGameStateOneOf(GameState.Playing, GameState.OutOfMoves) &&
                _gameContext.isFieldIdle &&
                _accumulativeBonus.TryActivate())
            {
                AccumulativeBonusType type = _accumulativeBonus.type;
                // Stays null for Moves and for unknown types, which skips the combo entity below.
                ComboType? comboType = null;

                switch (type)
                {
                    case AccumulativeBonusType.Moves:
                        // The number of moves granted comes from the options, not from the bonus
                        // itself.
                        int count = _options.accumulativeBonusMovesCount;
                        _stateContext.CreateEntity()
                                     .AddAddMoves(count, AddMovesSource.AccumulativeBonus);
                        break;

                    case AccumulativeBonusType.Rainbow:
                        comboType = ComboType.Rainbow;
                        break;

                    case AccumulativeBonusType.Dynamite:
                        comboType = ComboType.Dynamite;
                        break;

                    default:
                        ULog.Error($"Invalid accumulative bonus type: {type}");
                        break;
                }

                // Rainbow and Dynamite share this path; only the combo type passed to the build
                // differs.
                if (comboType.HasValue)
                {
                    StateEntity ent = _stateContext.CreateEntity();

                    ent.AddAction(ActionType.AccumulativeBonusActivate, -1);
                    ent.isFieldIdleAffect = true;
                    ent.isReplaceElement = true;

                    ent.AddBuildCombo(comboType.Value, false, true);
                    ent.isDisableAppearAnimation = true;
                    ent.AddSelectTarget(SelectTargetType.Default);
                }
            }
        }
    }
}
