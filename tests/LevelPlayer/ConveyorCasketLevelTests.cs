using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Sherlock.Example.Host;
using Xunit;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using Zalrelor.Sherlock.Game.Model.AccumulativeBonus;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.UnityCoreLib.Core.Logger;

namespace Sherlock.Tests.LevelPlayer
{
    /// <summary>
    /// Levels that hold caskets or a conveyor with its plates, or that have the accumulative bonus on, played by
    /// the level player as the example's PlayLevel sets it up, over a copy of the shipped data with the level file.
    /// </summary>
    [Collection("LaunchTests")]
    public class ConveyorCasketLevelTests
    {
        private const int Level = 40;

        /// <summary>
        /// The level is played with swaps to its end, won or lost, with no error and no missing prefab or skeleton
        /// logged; the element's rule is reached (its action is made).
        /// </summary>
        [Theory]
        [InlineData(ElementType.Casket, ActionType.CasketCrystalGenerate)]
        [InlineData(ElementType.Conveyor, ActionType.ConveyorActivate)] // with a plate on each of its cells
        [InlineData(ElementType.None, ActionType.AccumulativeBonusActivate)] // no obstacle, the accumulative bonus on
        public void LevelWithTheElementIsPlayedToItsEnd(ElementType type, ActionType rule)
        {
            var root = Path.Combine(Path.GetTempPath(), "sherlock-obstacle-" + Guid.NewGuid().ToString("N"));
            var data = Path.Combine(root, "Data");
            CopyFolder(DataFolder(), data);
            File.WriteAllBytes(Path.Combine(data, "StreamingAssets", "LevelData", $"Level_0_{Level}.data"), LevelFile(type));
            var variables = new[] { "SHERLOCK_UNITY_ROOT", "SHERLOCK_UNITY_DATA" };
            var saved = variables.Select(Environment.GetEnvironmentVariable).ToArray();
            var logger = ULog.GetLogger();
            var errorOut = Console.Error;
            var log = new StringWriter();
            try
            {
                Environment.SetEnvironmentVariable("SHERLOCK_UNITY_ROOT", root);
                Environment.SetEnvironmentVariable("SHERLOCK_UNITY_DATA", data);
                Console.SetError(log);
                var exitCode = -1;
                var state = GameState.None;
                var actions = new HashSet<ActionType>();
                Exception error = null;
                var main = new Thread(() =>
                {
                    var contexts = Contexts.sharedInstance;
                    SAnalytics.ResetEventDispatcher(); // the game sets it again, logging an error if a test before left it
                    contexts.state.GetGroup(StateMatcher.Action).OnEntityAdded += (g, e, i, c) => actions.Add(e.action.type);
                    try
                    {
                        exitCode = Program.PlayLevel(Level);
                        state = contexts.state.hasGameState ? contexts.state.gameState.current : GameState.None;
                    }
                    catch (Exception e) { error = e; }
                    finally
                    {
                        foreach (var transform in UnityEngine.Object.FindObjectsOfType<Transform>(true).Where(t => t.parent == null))
                            UnityEngine.Object.Destroy(transform.gameObject);
                        EngineLoop.RunFrames(1);
                        contexts.Reset();
                        SAnalytics.ResetEventDispatcher();
                    }
                });
                main.Start();
                main.Join();

                Assert.Null(error);
                Assert.True(exitCode == 0 && state == GameState.Finished || exitCode == 1 && state == GameState.Failed, $"{exitCode} {state}");
                Assert.DoesNotContain(log.ToString().Split('\n'), l => l.StartsWith("[Error]") || l.StartsWith("[Exception]") ||
                    l.StartsWith("[Warning]") && new[] { "prefab", "skeleton", "skin", "renderer" }.Any(l.ToLowerInvariant().Contains));
                Assert.Contains(rule, actions);
            }
            finally
            {
                Console.SetError(errorOut);
                ULog.SetLogger(logger);
                for (var i = 0; i < variables.Length; i++) Environment.SetEnvironmentVariable(variables[i], saved[i]);
                if (Directory.Exists(root)) Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// A 6x6 level of 8 moves, goals 30 red crystals and a rock (whose icon the goal views show), in the layout that SimpleBinaryFormatter reads: random crystals
        /// with caskets, or a conveyor ring with a plate on each of its cells; for the bonus, crystals that line up no
        /// three by a swap around a bomb, whose lightning fills a rainbow bonus that costs 2.
        /// </summary>
        private static byte[] LevelFile(ElementType type)
        {
            var stream = new MemoryStream();
            using (var w = new BinaryWriter(stream))
            {
                void Position(int x, int y) { w.Write(typeof(Position).FullName); w.Write(x); w.Write(y); }
                void Component<T>(Action fields = null) { w.Write(typeof(T).FullName); fields?.Invoke(); }
                void Element(ElementType elementType, int x, int y, params Action[] components)
                {
                    w.Write(typeof(ElementData).FullName);
                    w.Write((int)elementType);
                    Position(x, y);
                    w.Write(components.Length);
                    foreach (var component in components) component();
                }

                var ring = new[] { (2, 1), (2, 2), (1, 2) };
                var caskets = new[] { (1, 1), (4, 1), (1, 4), (4, 4) };
                var elements = new List<Action>();
                if (type == ElementType.Conveyor)
                {
                    elements.Add(() => Element(ElementType.Conveyor, 1, 1, () => Component<ConveyorComponent>(() => w.Write(true)),
                        () => Component<PositionsComponent>(() => { w.Write(ring.Length); foreach (var (x, y) in ring) Position(x, y); })));
                    foreach (var (x, y) in ring.Append((1, 1))) elements.Add(() => Element(ElementType.ConveyorPlate, x, y));
                }
                for (var y = 0; y < 6; y++)
                for (var x = 0; x < 6; x++)
                {
                    var (cx, cy) = (x, y);
                    elements.Add(type == ElementType.None
                        ? cx == 2 && cy == 2 ? () => Element(ElementType.Combo, cx, cy, () => Component<BombComboComponent>())
                            : () => Element(ElementType.Crystal, cx, cy, () => Component<ColorComponent>(() => w.Write((cx + cy) % 3 + 1)))
                        : type == ElementType.Casket && caskets.Contains((cx, cy))
                            ? () => Element(ElementType.Casket, cx, cy, () => Component<ColorComponent>(() => w.Write((int)ElementColor.Red)),
                                () => Component<CasketComponent>(() => w.Write(4)))
                            : () => Element(ElementType.Random, cx, cy));
                }

                w.Write(typeof(LevelData).FullName);
                foreach (var value in new[] { Level, 1, 8, 6, 6 }) w.Write(value); // level, revision, moves, width, height
                w.Write(elements.Count);
                elements.ForEach(element => element());
                w.Write(2);
                foreach (var goal in new[] { (ElementType.Crystal, ElementColor.Red, 30), (ElementType.Rock, ElementColor.None, 1) })
                {
                    w.Write(typeof(GoalData).FullName);
                    foreach (var value in new[] { (int)GoalType.Collect, (int)goal.Item1, (int)goal.Item2, goal.Item3 }) w.Write(value);
                }
                w.Write(-1); // every colour alike
                if (type == ElementType.None) Component<AccumulativeBonusData>(() => { w.Write((int)AccumulativeBonusType.Rainbow); w.Write(2); });
                else w.Write(""); // no accumulative bonus
            }
            return stream.ToArray();
        }

        private static void CopyFolder(string from, string to)
        {
            foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(to, Path.GetRelativePath(from, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
        }

        private static string DataFolder([CallerFilePath] string testFile = "") =>
            Path.GetFullPath(Path.Combine(Path.GetDirectoryName(testFile), "..", "..", "002_ZalrelorSherlockGame", "Data"));
    }
}
