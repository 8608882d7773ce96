/*
 * Checks that UnityApplicationStateManager still tells later handlers of a return to the
 * foreground when an earlier handler removes itself during that call. The test puts the manager on
 * a new GameObject and adds two handlers. It then raises the engine's non-public
 * OnApplicationFocus message through reflection and reads each handler's call list.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;
using Zalrelor.Sherlock.Game.Component.Manager;

namespace Sherlock.Tests.Component
{
    public class ApplicationStateManagerTests
    {
        private sealed class Handler : IApplicationStateHandler
        {
            /// <summary>
            /// Set only on the first handler. The second leaves it null, so the ?. call below skips
            /// the removal for it.
            /// </summary>
            public UnityApplicationStateManager removeFrom;
            public readonly List<string> calls = new List<string>();

            public void OnApplicationBackground() => calls.Add("background");

            public void OnApplicationForeground()
            {
                calls.Add("foreground");
                // As ApplicationController does once the player is marked as returning.
                removeFrom?.RemoveStateHandler(this);
            }
        }

        [Fact]
        public void AHandlerThatRemovesItselfOnForegroundLetsTheLaterHandlersBeTold()
        {
            var manager = new GameObject("AppStateManager").AddComponent<UnityApplicationStateManager>();
            var first = new Handler { removeFrom = manager };
            var second = new Handler();
            manager.AddStateHandler(first);
            manager.AddStateHandler(second);

            // The engine's message when the game gets the focus back.
            typeof(UnityApplicationStateManager).GetMethod("OnApplicationFocus", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(manager, new object[] { true });

            // Each list holds exactly one foreground entry. So removing the first handler during
            // the call neither skipped nor repeated the second, and no background message was
            // sent.
            Assert.Equal(new[] { "foreground" }, first.calls);
            Assert.Equal(new[] { "foreground" }, second.calls);
        }
    }
}
