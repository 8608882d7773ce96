// Stands in for the Unity engine (UnitySynchronizationContext): a plain replacement that lets the project's code run outside Unity.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// As in Unity, the continuations of awaited tasks come back to the main thread: this context queues
    /// them, and the frame loop runs them once a frame (after the coroutines). It is installed on the thread
    /// that makes the objects and runs the frames.
    /// </summary>
    internal sealed class MainThreadContext : SynchronizationContext
    {
        private static readonly MainThreadContext instance = new MainThreadContext();
        private readonly ConcurrentQueue<(SendOrPostCallback callback, object state)> posted =
            new ConcurrentQueue<(SendOrPostCallback, object)>();

        internal static void Install()
        {
            if (Current != instance) SetSynchronizationContext(instance);
        }

        internal static void RunPosted()
        {
            // Callbacks posted while these run wait for the next frame.
            for (var count = instance.posted.Count; count > 0 && instance.posted.TryDequeue(out var item); count--)
            {
                try
                {
                    item.callback(item.state);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        public override void Post(SendOrPostCallback d, object state) => posted.Enqueue((d, state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Current == this)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Post(s =>
                {
                    try
                    {
                        d(s);
                    }
                    finally
                    {
                        done.Set();
                    }
                }, state);
                done.Wait();
            }
        }

        public override SynchronizationContext CreateCopy() => this;
    }
}
