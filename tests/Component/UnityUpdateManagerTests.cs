using System;
using UnityEngine;
using Xunit;
using Zalrelor.Sherlock.Game.Component.Manager;

namespace Sherlock.Tests.Component
{
    public class UnityUpdateManagerTests
    {
        private sealed class Counter : IUpdatable
        {
            public int count;
            public Action onUpdate;

            public void Update()
            {
                count++;
                onUpdate?.Invoke();
            }
        }

        [Fact]
        public void UpdatesEachRegisteredObjectOncePerFrameUntilCancelled()
        {
            var manager = new GameObject("UpdateManager").AddComponent<UnityUpdateManager>();
            var first = new Counter();
            var second = new Counter();
            var late = new Counter();
            manager.RegisterForUpdate(first);
            manager.RegisterForUpdate(first);
            manager.RegisterForUpdate(second);
            // In its first update, first cancels second, whose turn is still to come, and
            // registers late, which starts on the next frame.
            first.onUpdate = () =>
            {
                first.onUpdate = null;
                manager.CancelUpdate(second);
                manager.RegisterForUpdate(late);
            };

            EngineLoop.RunFrames(2);
            Assert.Equal(2, first.count);
            Assert.Equal(0, second.count);
            Assert.Equal(1, late.count);

            manager.CancelUpdate(first);
            EngineLoop.RunFrames(1);
            Assert.Equal(2, first.count);
            Assert.Equal(2, late.count);

            UnityEngine.Object.Destroy(manager.gameObject);
        }
    }
}
