/*
 * Checks that the parser from ResourceTaskFactory turns level file bytes into LevelData. The test
 * writes the file with BinaryWriter in the order that is read back: type name, header values,
 * elements, goals, colour probabilities, bonus. It then runs the parser task and checks the fields
 * that come out.
 */
using System.IO;
using Sherlock.Tests.Gameplay;
using Xunit;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.Video;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Task;

namespace Sherlock.Tests.Controller
{
    public class LevelDataTests
    {
        [Fact]
        public void LevelFileBytesBecomeLevelData()
        {
            var stream = new MemoryStream();
            using (var w = new BinaryWriter(stream))
            {
                // BinaryWriter.Write(string) stores the type's full name with a length prefix.
                w.Write(typeof(LevelData).FullName);
                foreach (var value in new[] { 12, 3, 25, 9, 8 }) w.Write(value); // level, revision, moves, width, height
                // Written in the place of an element count, and checked below to give a null
                // elements list rather than an empty one.
                w.Write(-1); // no elements
                // One goal follows. Like the level, it is written with its type name before its
                // fields.
                w.Write(1);
                w.Write(typeof(GoalData).FullName);
                w.Write((int)GoalType.Collect);
                w.Write((int)ElementType.Crystal);
                w.Write((int)ElementColor.Red);
                // The goal's count, checked below as 30.
                w.Write(30);
                // Number of probability values that follow, so 60 and 40 come back as
                // colorProbabilitySet.
                w.Write(2);
                w.Write(60);
                w.Write(40);
                w.Write(""); // no accumulative bonus
            }

            var factory = new ResourceTaskFactory(Stand<IResourceController>.New(), Stand<IWebRequestManager>.New(),
                Stand<IVideoManager>.New(), Stand<IPathResolver>.New(), Stand<IDependencyInjection>.New());
            LevelData level = null;
            // MemoryStream.ToArray still works after the writer has closed the stream. The
            // assertions rely on Execute invoking the callback before it returns; otherwise level
            // would still be null.
            factory.CreateLevelDataParser(stream.ToArray()).Execute(r => level = r.data);

            Assert.Equal(12, level.level);
            Assert.Equal(25, level.movesCount);
            Assert.Equal(9, level.fieldWidth);
            Assert.Null(level.elements);
            var goal = Assert.Single(level.goals);
            Assert.Equal(GoalType.Collect, goal.goalType);
            Assert.Equal(ElementColor.Red, goal.color);
            Assert.Equal(30, goal.count);
            Assert.Equal(new[] { 60, 40 }, level.colorProbabilitySet);
            Assert.Null(level.accumulativeBonus);
        }
    }
}
