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
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Statuette;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.State;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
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
        /// (3,3) follows its red in the swap.
        /// </summary>
        public static IEnumerable<object[]> Obstacles() => new[]
        {
            new object[] { ElementType.Glass, new[] { Element(ElementType.Glass, 0, 3, Health(1)), Element(ElementType.Glass, 1, 3, Health(2)) } },
            new object[] { ElementType.Chain, new[] { Element(ElementType.Chain, 0, 3, Health(1)), Element(ElementType.Chain, 1, 3, Health(3)) } },
            new object[] { ElementType.Ice, new[] { Element(ElementType.Ice, 0, 3, Health(1)), Element(ElementType.Ice, 3, 3, Health(3)) } },
            new object[] { ElementType.Crate, new[] { Element(ElementType.Crate, 0, 2, Health(1)), Element(ElementType.Crate, 1, 2, Health(2)) } },
            new object[] { ElementType.Rock, new[] { Element(ElementType.Rock, 0, 2, Health(1)), Element(ElementType.Rock, 1, 2, Health(2)) } },
            new object[] { ElementType.Button, new[] { Element(ElementType.Button, 0, 2), Element(ElementType.Button, 1, 2) } },
            new object[] { ElementType.Key, new[] { Element(ElementType.Key, 0, 2), Element(ElementType.Key, 1, 2) } },
            new object[] { ElementType.Barrier, new[]
            {
                Element(ElementType.Barrier, 1, 3, new BarrierComponent { blockAxis = Axis2D.Vertical }),
                Element(ElementType.Barrier, 4, 1, new BarrierComponent { blockAxis = Axis2D.Horizontal })
            } },
            new object[] { ElementType.Statuette, new[]
            {
                Element(ElementType.Statuette, 0, 3, new SizeComponent { width = 2, height = 1 }, new StatuetteHeadComponent { direction = Direction2D.Right }),
                Element(ElementType.Glass, 0, 3, Health(1)), Element(ElementType.Glass, 1, 3, Health(1))
            } },
            new object[] { ElementType.Space, new[] { Element(ElementType.Space, 4, 0) } },
        };

        /// <summary>
        /// A level of three moves, its goal three reds, that holds the element type is played with swaps to its
        /// end, won or lost, with no error or exception logged, nor a warning of a missing prefab or skeleton.
        /// </summary>
        [Theory]
        [MemberData(nameof(Obstacles))]
        public void LevelWithTheElementIsPlayedToItsEnd(ElementType type, ElementData[] elements)
        {
            var (state, logged) = Play(BoardWith(elements));

            Assert.True(state == GameState.Finished || state == GameState.Failed, $"{type}: {state}");
            Assert.DoesNotContain(logged, l => l.StartsWith("[Error]") || l.StartsWith("[Exception]")
                || l.StartsWith("[Warning]") && (l.Contains("prefab", StringComparison.OrdinalIgnoreCase) || l.Contains("skeleton", StringComparison.OrdinalIgnoreCase)));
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
            var crystals = new List<ElementData>();
            for (var y = 0; y < 4; y++)
            for (var x = 0; x < 5; x++)
            {
                if (elements.Any(e => e.position.Equals(new Position(x, y)) && (e.type.IsMainLayer() || e.type == ElementType.Space))) continue;
                var color = y == 3 && (x == 0 || x == 1 || x == 3) ? ElementColor.Red : colors[(x + 2 * y) % 4];
                crystals.Add(Element(ElementType.Crystal, x, y, new ColorComponent { value = color }));
            }
            return new LevelData
            {
                level = 9, movesCount = 3, fieldWidth = 5, fieldHeight = 4,
                elements = crystals.Concat(elements).ToArray(),
                goals = new[] { new GoalData { goalType = GoalType.Collect, elementType = ElementType.Crystal, color = ElementColor.Red, count = 3 } }
            };
        }

        public static ElementData Element(ElementType type, int x, int y, params ElementDataComponent[] components) =>
            new ElementData { type = type, position = new Position(x, y), components = components };

        private static HealthComponent Health(int value) => new HealthComponent { value = value };

        /// <summary>
        /// Writes the level as Level_0_N.data into a copy of the shipped data and plays it there as the example's
        /// --level-editor N does, on the engine's main thread; returns the game state at the end and the lines
        /// logged as warnings, errors and exceptions.
        /// </summary>
        public static (GameState state, string[] logged) Play(LevelData level)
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
            return (state, log.ToString().Split('\n').Where(l => l.StartsWith("[")).ToArray());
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
