// Stands in for the Unity engine (coroutines, yield instructions, AsyncOperation): a plain replacement that lets the project's code run outside Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    /// <summary>The handle StartCoroutine returns; yielding it waits until that coroutine ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool finished;
        internal Func<bool> waitCondition;
        internal bool waitsForEndOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator root)
        {
            this.owner = owner;
            stack.Push(root);
        }
    }

    /// <summary>Waits the given game-time seconds (scaled by Time.timeScale).</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// Work that finishes in a later frame. The frame loop polls it; when it is done, completed is raised.
    /// A handler added after completion is called at once.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        private Action<AsyncOperation> _completed;
        private bool _completedRaised;
        private bool _done;
        private readonly Func<bool> _poll;
        private float _progress;

        public AsyncOperation()
        {
        }

        /// <summary>An operation that is done when poll returns true (checked once a frame).</summary>
        internal AsyncOperation(Func<bool> poll)
        {
            _poll = poll;
            Engine.TrackOperation(this);
        }

        public bool isDone => _done;

        public float progress
        {
            get => _done ? 1f : _progress;
            internal set => _progress = value;
        }

        /// <summary>
        /// This class only stores priority and never reads it, whereas in Unity it sets the order
        /// in which pending asynchronous operations are carried out.
        /// </summary>
        public int priority { get; set; }

        public bool allowSceneActivation { get; set; } = true;

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (_completedRaised) value?.Invoke(this);
                else _completed += value;
            }
            remove => _completed -= value;
        }

        internal virtual bool Poll() => _poll == null || _poll();

        internal void Complete()
        {
            _done = true;
            OnCompleted();
            _completedRaised = true;
            var handlers = _completed;
            _completed = null;
            handlers?.Invoke(this);
        }

        internal virtual void OnCompleted()
        {
        }
    }

    /// <summary>The scheduler of coroutines.</summary>
    internal static class Coroutines
    {
        private static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner.gameObject == null || !owner.gameObject.activeInHierarchy || !Object.IsAlive(owner))
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine);
            running.Add(co);
            Step(co);
            return co;
        }

        /// <summary>Runs the coroutine to its next wait.</summary>
        private static void Step(Coroutine co)
        {
            co.waitCondition = null;
            co.waitsForEndOfFrame = false;
            while (!co.finished)
            {
                if (co.stack.Count == 0)
                {
                    Finish(co);
                    return;
                }
                var top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, co.owner);
                    Finish(co);
                    return;
                }
                if (co.finished) return;
                if (!moved)
                {
                    co.stack.Pop();
                    continue;
                }
                if (Wait(co, top.Current)) return;
            }
        }

        /// <summary>Sets what the coroutine waits for; false when the yielded value is a nested routine to run now.</summary>
        private static bool Wait(Coroutine co, object yielded)
        {
            var frame = Time.frameCount;
            switch (yielded)
            {
                case null:
                    co.waitCondition = () => Time.frameCount > frame;
                    return true;
                case WaitForSeconds wait:
                    var until = Time.time + wait.seconds;
                    co.waitCondition = () => Time.frameCount > frame && Time.time >= until;
                    return true;
                case WaitForEndOfFrame _:
                    co.waitsForEndOfFrame = true;
                    return true;
                case Coroutine other:
                    co.waitCondition = () => other.finished;
                    return true;
                case AsyncOperation operation:
                    co.waitCondition = () => operation.isDone;
                    return true;
                case IEnumerator nested:
                    co.stack.Push(nested);
                    return false;
                default:
                    co.waitCondition = () => Time.frameCount > frame;
                    return true;
            }
        }

        private static void Finish(Coroutine co)
        {
            co.finished = true;
            co.stack.Clear();
            running.Remove(co);
        }

        internal static void ResumeAfterUpdate()
        {
            foreach (var co in running.ToArray())
            {
                if (co.finished || co.waitsForEndOfFrame) continue;
                if (!Object.IsAlive(co.owner))
                {
                    Finish(co);
                    continue;
                }
                bool ready;
                try
                {
                    ready = co.waitCondition == null || co.waitCondition();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, co.owner);
                    Finish(co);
                    continue;
                }
                if (ready) Step(co);
            }
        }

        internal static void ResumeEndOfFrame()
        {
            foreach (var co in running.ToArray())
            {
                if (co.finished || !co.waitsForEndOfFrame) continue;
                if (!Object.IsAlive(co.owner))
                {
                    Finish(co);
                    continue;
                }
                Step(co);
            }
        }

        internal static void Stop(MonoBehaviour owner, Coroutine co)
        {
            if (ReferenceEquals(co.owner, owner)) Finish(co);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var co in running.Where(c => ReferenceEquals(c.owner, owner)).ToArray()) Finish(co);
        }
    }
}
