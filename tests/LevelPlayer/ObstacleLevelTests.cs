using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Sherlock.Example.Host;
using Sherlock.Tests.Start;
using Xunit;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Statuette;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.State;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Model.AccumulativeBonus;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Support.Enum;

namespace Sherlock.Tests.LevelPlayer
{
    /// <summary>
    /// Levels that hold obstacles, played by the level player (001) as the example's PlayLevel sets it up, over
    /// a copy of the shipped data with the level file written in the layout that SimpleBinaryFormatter reads.
    /// </summary>
    [Collection("LaunchTests")]
    public class ObstacleLevelTests
    {
        /// <summary>
        /// Each element type with the data components that the level's rules require, on the board of BoardWith:
        /// the reds that its one matching swap lines up, (0..2,3), lie next to or on the elements at (0,2), (1,2),
        /// (0,3) and (1,3), so that the first move hits them (or lets the keys fall to the bottom row); the ice at
        /// (3,3) follows its red in the swap. Caskets and a conveyor with a plate on each of its cells lie on a
        /// random board of eight moves, where the caskets open by the sixth; the accumulative bonus (no obstacle)
        /// is filled by the lightning of a bomb swapped on a board that lines up no three. Each of these three
        /// names the action that its rule makes.
        /// </summary>
        public static IEnumerable<object[]> Obstacles() => new[]
        {
            new object[] { ElementType.Glass, BoardWith(Element(ElementType.Glass, 0, 3, Health(1)), Element(ElementType.Glass, 1, 3, Health(2))), null },
            new object[] { ElementType.Chain, BoardWith(Element(ElementType.Chain, 0, 3, Health(1)), Element(ElementType.Chain, 1, 3, Health(3))), null },
            new object[] { ElementType.Ice, BoardWith(Element(ElementType.Ice, 0, 3, Health(1)), Element(ElementType.Ice, 3, 3, Health(3))), null },
            new object[] { ElementType.Crate, BoardWith(Element(ElementType.Crate, 0, 2, Health(1)), Element(ElementType.Crate, 1, 2, Health(2))), null },
            new object[] { ElementType.Rock, BoardWith(Element(ElementType.Rock, 0, 2, Health(1)), Element(ElementType.Rock, 1, 2, Health(2))), null },
            new object[] { ElementType.Button, BoardWith(Element(ElementType.Button, 0, 2), Element(ElementType.Button, 1, 2)), null },
            new object[] { ElementType.Key, BoardWith(Element(ElementType.Key, 0, 2), Element(ElementType.Key, 1, 2)), null },
            new object[] { ElementType.Barrier, BoardWith(
                Element(ElementType.Barrier, 1, 3, new BarrierComponent { blockAxis = Axis2D.Vertical }),
                Element(ElementType.Barrier, 4, 1, new BarrierComponent { blockAxis = Axis2D.Horizontal })), null },
            new object[] { ElementType.Statuette, BoardWith(
                Element(ElementType.Statuette, 0, 3, new SizeComponent { width = 2, height = 1 }, new StatuetteHeadComponent { direction = Direction2D.Right }),
                Element(ElementType.Glass, 0, 3, Health(1)), Element(ElementType.Glass, 1, 3, Health(1))), null },
            new object[] { ElementType.Space, BoardWith(Element(ElementType.Space, 4, 0)), null },
            new object[] { ElementType.Casket, RandomBoardWith(new[] { (1, 1), (4, 1), (1, 4), (4, 4) }.Select(c => Element(ElementType.Casket, c.Item1, c.Item2,
                new ColorComponent { value = ElementColor.Red }, new CasketComponent { numCrystals = 4 })).ToArray()), ActionType.CasketCrystalGenerate },
            new object[] { ElementType.Conveyor, RandomBoardWith(new[] { Element(ElementType.Conveyor, 1, 1, new ConveyorComponent { isClockwise = true },
                    new PositionsComponent { value = new[] { new Position(2, 1), new Position(2, 2), new Position(1, 2) } }) }
                .Concat(new[] { (2, 1), (2, 2), (1, 2), (1, 1) }.Select(c => Element(ElementType.ConveyorPlate, c.Item1, c.Item2))).ToArray()), ActionType.ConveyorActivate },
            new object[] { ElementType.None, BonusBoard(), ActionType.AccumulativeBonusActivate },
        };

        /// <summary>
        /// A level that holds the element type is played with swaps to its end, won or lost, with no error or
        /// exception logged, nor a warning of a missing prefab, skeleton, skin or renderer; the rule's action is made.
        /// </summary>
        [Theory]
        [MemberData(nameof(Obstacles))]
        public void LevelWithTheElementIsPlayedToItsEnd(ElementType type, LevelData level, ActionType? rule)
        {
            var (state, logged, actions) = Play(level);

            Assert.True(state == GameState.Finished || state == GameState.Failed, $"{type}: {state}");
            Assert.DoesNotContain(logged, l => l.StartsWith("[Error]") || l.StartsWith("[Exception]")
                || l.StartsWith("[Warning]") && new[] { "prefab", "skeleton", "skin", "renderer" }.Any(l.ToLowerInvariant().Contains));
            if (rule != null) Assert.Contains(rule.Value, actions);
        }

        /// <summary>
        /// Level 9 of eight moves on a 6x6 board of random crystals with the elements, its goals 30 reds and a rock
        /// (whose icon the goal views show).
        /// </summary>
        private static LevelData RandomBoardWith(params ElementData[] elements)
        {
            var level = Board(6, 6, 8, (x, y) => elements.Any(e => e.position.Equals(new Position(x, y)) && e.type.IsMainLayer())
                ? null : Element(ElementType.Random, x, y), elements);
            level.goals = new[] { level.goals[0], new GoalData { goalType = GoalType.Collect, elementType = ElementType.Rock, count = 1 } };
            level.goals[0].count = 30;
            return level;
        }

        /// <summary>
        /// Level 9 of eight moves on a 6x6 board of crystals in three colours that line up no three by a swap, but
        /// for the bomb at (2,2), whose lightning fills a rainbow bonus that costs 2.
        /// </summary>
        private static LevelData BonusBoard()
        {
            var level = Board(6, 6, 8, (x, y) => x == 2 && y == 2 ? Element(ElementType.Combo, x, y, new BombComboComponent())
                : Element(ElementType.Crystal, x, y, new ColorComponent { value = (ElementColor)((x + y) % 3 + 1) }));
            level.goals[0].count = 30;
            level.accumulativeBonus = new AccumulativeBonusData { type = AccumulativeBonusType.Rainbow, activationCost = 2 };
            return level;
        }

        /// <summary>
        /// Level 9 of three moves, its goal three reds, on a 5x4 board of crystals with the elements: the colours
        /// run in diagonals, so that no three line up, and the reds of the bottom row (0,3), (1,3), (3,3) line up
        /// with the one swap that does, (2,3) with (3,3). A main-layer element or a space takes its cell from the
        /// crystal; the others lie under or over the crystal there.
        /// </summary>
        public static LevelData BoardWith(params ElementData[] elements)
        {
            var colors = new[] { ElementColor.Green, ElementColor.Yellow, ElementColor.Violet, ElementColor.Blue };
            return Board(5, 4, 3, (x, y) => elements.Any(e => e.position.Equals(new Position(x, y)) && (e.type.IsMainLayer() || e.type == ElementType.Space))
                ? null : Element(ElementType.Crystal, x, y, new ColorComponent { value = y == 3 && (x == 0 || x == 1 || x == 3) ? ElementColor.Red : colors[(x + 2 * y) % 4] }),
                elements);
        }

        /// <summary>Level 9 of the size and moves, each cell's element (or none) and the others, its goal three reds.</summary>
        private static LevelData Board(int width, int height, int moves, Func<int, int, ElementData> cell, params ElementData[] elements) => new LevelData
        {
            level = 9, movesCount = moves, fieldWidth = width, fieldHeight = height,
            elements = Enumerable.Range(0, width * height).Select(i => cell(i % width, i / width)).Where(e => e != null).Concat(elements).ToArray(),
            goals = new[] { new GoalData { goalType = GoalType.Collect, elementType = ElementType.Crystal, color = ElementColor.Red, count = 3 } }
        };

        public static ElementData Element(ElementType type, int x, int y, params ElementDataComponent[] components) =>
            new ElementData { type = type, position = new Position(x, y), components = components };

        private static HealthComponent Health(int value) => new HealthComponent { value = value };

        /// <summary>
        /// Writes the level as Level_0_N.data into a copy of the shipped data and plays it there as the example's
        /// --level-editor N does, on the engine's main thread; returns the game state at the end, the lines
        /// logged as warnings, errors and exceptions, and the types of the actions made.
        /// </summary>
        public static (GameState state, string[] logged, HashSet<ActionType> actions) Play(LevelData level)
        {
            var data = Path.Combine(Path.GetTempPath(), "sherlock-obstacle-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(DataFolder(), "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(data, Path.GetRelativePath(DataFolder(), file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            using (var writer = new BinaryWriter(File.Create(Path.Combine(data, "StreamingAssets", "LevelData", $"Level_0_{level.level}.data"))))
                Write(writer, level, typeof(object));

            var errorOut = Console.Error;
            var log = new StringWriter();
            var state = GameState.None;
            var actions = new HashSet<ActionType>();
            try
            {
                Console.SetError(log);
                Launch.Run(() =>
                {
                    // The stand-in reads the data folder from the variable at each use: the copy, in place of the
                    // shipped data that Launch points at. A level played before, by another test, may have left
                    // its analytics dispatcher set.
                    Environment.SetEnvironmentVariable("SHERLOCK_UNITY_DATA", data);
                    SAnalytics.ResetEventDispatcher();
                    Contexts.sharedInstance.state.GetGroup(StateMatcher.Action).OnEntityAdded += (g, e, i, c) => actions.Add(e.action.type);
                    try
                    {
                        Program.PlayLevel(level.level);
                        state = Contexts.sharedInstance.state.hasGameState ? Contexts.sharedInstance.state.gameState.current : GameState.None;
                    }
                    catch (Exception e) { Console.Error.WriteLine("[Exception] " + e); }
                    Launch.Quit();
                    SAnalytics.ResetEventDispatcher();
                });
            }
            finally
            {
                Console.SetError(errorOut);
                Directory.Delete(data, true);
            }
            return (state, log.ToString().Split('\n').Where(l => l.StartsWith("[")).ToArray(), actions);
        }

        /// <summary>
        /// Writes a value as SimpleBinaryFormatter reads one of the type: a string after a flag, an enum as its
        /// number, an array after its length (-1 for none), an object after its type's full name ("" for none)
        /// with its public and [SerializeField] fields, the base class's first.
        /// </summary>
        private static void Write(BinaryWriter writer, object value, Type type)
        {
            if (type == typeof(string))
            {
                writer.Write(value != null);
                if (value != null) writer.Write((string)value);
            }
            else if (type.IsEnum) Write(writer, Convert.ChangeType(value, Enum.GetUnderlyingType(type)), Enum.GetUnderlyingType(type));
            else if (type.IsPrimitive) typeof(BinaryWriter).GetMethod(nameof(BinaryWriter.Write), new[] { type }).Invoke(writer, new[] { value });
            else if (type.IsArray)
            {
                var array = (Array)value;
                writer.Write(array?.Length ?? -1);
                foreach (var item in array ?? new object[0]) Write(writer, item, type.GetElementType());
            }
            else
            {
                writer.Write(value?.GetType().FullName ?? "");
                foreach (var field in value == null ? new FieldInfo[0] : Fields(value.GetType())) Write(writer, field.GetValue(value), field.FieldType);
            }
        }

        private static IEnumerable<FieldInfo> Fields(Type type) => (type.BaseType == null ? new FieldInfo[0] : Fields(type.BaseType))
            .Concat(type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .Where(f => f.IsPublic || f.GetCustomAttributes().Any(a => a.GetType().Name == "SerializeField")));

        private static string DataFolder([CallerFilePath] string testFile = "") =>
            Path.GetFullPath(Path.Combine(Path.GetDirectoryName(testFile), "..", "..", "002_ZalrelorSherlockGame", "Data"));
    }
}
