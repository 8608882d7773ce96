/*
 * Writes a recorded gameplay session into a StringBuilder as a run of integers, each followed by
 * one space, so it can be stored or compared as text. The public Serialize writes a header
 * (version, seed, level, level revision, booster list) and then every recorded action in list
 * order through the private overload. Every value ends up in the int Append. Nothing marks where
 * an action ends, so a reader has to know each action type's payload length to split the stream.
 */
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Model.Booster;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Text;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.History
{
    public static class GameplayGameHistoryHelper
    {
        public static void Serialize([NotNull] StringBuilder stringBuilder, GameplayGameHistory gameplayHistory)
        {
            if (stringBuilder == null)
            {
                throw new ArgumentNullException(nameof(stringBuilder));
            }

            Append(stringBuilder, gameplayHistory.version);
            Append(stringBuilder, gameplayHistory.seed);
            Append(stringBuilder, gameplayHistory.level);
            Append(stringBuilder, gameplayHistory.levelRevision);
            // The list is written as its count followed by each element as an int. For example,
            // version 3, seed 42, level 7, revision 1 and boosters with values 2 and 5 give "3 42
            // 7 1 2 2 5 ".
            Append<BoosterType>(stringBuilder, gameplayHistory.selectedBoosters);

            var actions = gameplayHistory.actions;
            for (int i = 0, count = actions.Count; i < count; i++)
            {
                Serialize(stringBuilder, actions[i]);
            }
        }

        private static void Serialize([NotNull] StringBuilder stringBuilder, GameplayGameHistoryAction action)
        {
            if (stringBuilder == null)
            {
                throw new ArgumentNullException(nameof(stringBuilder));
            }

            // Every action starts with its frame and numeric type, and its payload depends on the
            // type: two positions for a swap, a position and a booster for a booster, one position
            // for a combo, one data value for added moves, data plus combo type for a bonus, and
            // nothing for out of moves.
            Append(stringBuilder, action.frame);
            Append(stringBuilder, (int) action.type);

            switch (action.type)
            {
                case GameplayGameHistoryActionType.SwapApplied:
                    Append(stringBuilder, action.source);
                    Append(stringBuilder, action.target);
                    break;

                case GameplayGameHistoryActionType.BoosterApplied:
                    Append(stringBuilder, action.source);
                    Append(stringBuilder, (int) action.boosterType);
                    break;

                case GameplayGameHistoryActionType.ComboActivated:
                    Append(stringBuilder, action.source);
                    break;

                case GameplayGameHistoryActionType.MovesAdded:
                    Append(stringBuilder, action.data);
                    break;

                case GameplayGameHistoryActionType.BonusAdded:
                    Append(stringBuilder, action.data);
                    Append(stringBuilder, (int) action.comboType);
                    break;

                case GameplayGameHistoryActionType.OutOfMovesLeft:
                    break;
                default:
                    // Frame and type are appended before the switch, so an unknown type throws
                    // with a partial action already in the builder.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static void Append(StringBuilder stringBuilder, int value)
        {
            stringBuilder.Append(value);
            stringBuilder.Append(" ");
        }

        private static void Append(StringBuilder stringBuilder, Position position)
        {
            // A position takes two numbers, x before y.
            Append(stringBuilder, position.x);
            Append(stringBuilder, position.y);
        }
        
        private static void Append<TListElement>(StringBuilder stringBuilder, IList<TListElement> list)
            where TListElement : struct, IConvertible, IComparable, IFormattable
        {
            var count = list.Count;
            
            // The count goes first so a reader knows how many values belong to the list; an empty
            // list writes just "0 ".
            Append(stringBuilder, count);

            for (var i = 0; i < count; i++)
            {
                Append(stringBuilder, Convert.ToInt32(list[i]));
            }
        }
    }
}
