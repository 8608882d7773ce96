/*
 * Console commands that manipulate the running level. Pause state, bonuses and extra moves go
 * through the IGameplay object pulled out of GameController, while field refresh, forced win and
 * shuffle write flags and entities into the shared contexts directly. Each command checks its
 * preconditions and logs a message instead of throwing when the gameplay, the application or the
 * right game state is missing.
 */
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using JetBrains.Annotations;
using SickDev.CommandSystem;
using Zalrelor.Sherlock.Game.Util;
using System;

namespace Zalrelor.Sherlock.Console.Command
{
    public class GameplayCommand : ConsoleCommand
    {
        [Command]
        public static void AllowFreeSwap(bool value)
        {
        }

        [Command]
        public static void Pause()
        {
            var gameplay = GetGameplay();
            if (gameplay == null)
            {
                LogInfo("Gameplay not found!");
                return;
            }

            if (app == null)
            {
                LogInfo("Application not found!");
                return;
            }

            gameplay.Pause(app, "Console command", null);
        }

        [Command]
        public static void Resume()
        {
            var gameplay = GetGameplay();

            if (app == null)
            {
                LogInfo("Application not found!");
                return;
            }

            if (gameplay == null)
            {
                LogInfo("Gameplay not found!");
                return;
            }

            gameplay.Resume(app, "Console command", null);
        }

        [Command]
        public static void IsPaused()
        {
            var gameplay = GetGameplay();

            if (app == null)
            {
                LogInfo("Application not found!");
                return;
            }

            if (gameplay == null)
            {
                LogInfo("Gameplay not found!");
                return;
            }

            LogInfo("Gameplay.isPaused " + gameplay.isPaused);
        }

        [Command]
        public static void AddBonus(int type) 
        {
            // Wraps the single type in a one-element array so both forms share the validation
            // below.
            AddBonus(new int[] { type });
        }

        [Command]
        public static void AddBonus(int[] bonusTypes)
        {
            if (bonusTypes == null || bonusTypes.Length == 0)
            {
                LogInfo("Invalid arguments");
                return;
            }
            
            // Every entry is converted before gameplay is touched, so one ComboType.None anywhere,
            // e.g. at index 1 of three entries, stops the command and no bonus is added.
            var length = bonusTypes.Length;
            var types = new ComboType[length];
            for (var i = 0; i < length; i++)
            {
                var type = (ComboType)bonusTypes[i];
                if (type == ComboType.None)
                {
                    LogInfo("Invalid argument at " + i);
                    return;
                }

                types[i] = type;
            }
            
            var gameplay = GetGameplay();
            if (gameplay == null)
            {
                LogInfo("Gameplay not found!");
                return;
            }

            gameplay.AddBonus(types, ItemAcquireContext.ConsoleCommand);
        }

        [Command]
        public static void AddBonusMoves(int count = 5)
        {
            // Zero passes this check and reaches AddMoves; only negatives are refused.
            if (count < 0)
            {
                LogInfo("Invalid arguments");
                return;
            }

            var gameplay = GetGameplay();
            if (gameplay == null)
            {
                LogInfo("Gameplay not found!");
                return;
            }
            
            gameplay.AddMoves(count, ItemAcquireContext.ConsoleCommand);
        }

        [Command]
        public static void UpdateField()
        {
            // Flags every entity in the field-element group with isUpdateViewPosition; no other
            // component is changed.
            foreach (var fieldElement in Contexts.sharedInstance.game.GetGroup(GameMatcher.FieldElement))
            {
                fieldElement.isUpdateViewPosition = true;
            }
        }

        [Command]
        public static void Win(int movesRest = 5)
        {
            var stateContext = Contexts.sharedInstance.state;
            var gameContext = Contexts.sharedInstance.game;

            // Acts only while playing, activating a booster or out of moves; in any other state it
            // just logs the current state, which is blank if no state entity exists.
            if (stateContext.IsGameStateOneOf(GameState.Playing, GameState.BoosterActivating,
                GameState.OutOfMoves))
            {
                var movesState = stateContext.movesState;
                var moves = movesState.count;
                var addedMoves = movesState.addedCount;

                // Sets the turn counter to total moves minus movesRest: with count 20, addedCount
                // 5 and the default 5, turnCount becomes 20.
                gameContext.turnCounter.turnCount = moves + addedMoves - movesRest;
                gameContext.ResetSelectedItem();
                
                // The win is requested by creating a new state entity that carries the
                // goals-completed intent flag.
                var goalEntity = stateContext.CreateEntity();
                goalEntity.isGoalsCompletedGameStateIntent = true;
            }
            else
            {
                LogInfo("Invalid game state: " + stateContext.gameStateEntity?.gameState);
            }
        }

        [Command]
        public static void Shuffle()
        {
            var stateContext = Contexts.sharedInstance.state;

            if (stateContext.IsGameStateOneOf(GameState.Playing))
            {
                // Only sets the shuffle flag; nothing here performs the shuffle itself.
                stateContext.isShuffle = true;
            }
            else
            {
                LogInfo("Invalid game state: " + stateContext.gameStateEntity?.gameState);
            }
        }

        [CanBeNull]
        private static IGameplay GetGameplay()
        {
            // Works only when the registered controller is the concrete GameController; any other
            // implementation gives null.
            var gameController = Resolve<IGameController>() as GameController;
            if (gameController == null) return null;
            
            // Reads the private field by name, so renaming _gameplay in GameController breaks this
            // lookup.
            return ReflectUtil.GetFieldValue<GameController, IGameplay>(gameController, "_gameplay");
        }
    }
}
