// Stands in for the Unity engine (the player loop): a plain replacement that lets the project's code run outside Unity.
//
// The one public entry of the frame loop is EngineLoop.RunFrames(int frameCount): the program that plays
// Unity's part (the start example, or a test) creates its objects and then calls it to run that many frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The frame loop. Each frame: Time advances by one step (1 / Application.targetFrameRate, or 1/60 when
    /// that is not positive, times Time.timeScale) without waiting for the wall clock; pending Start calls run;
    /// then FixedUpdate, finished async operations, Update, coroutines waiting for null / seconds / operations, the
    /// continuations of awaited tasks (MainThreadContext),
    /// LateUpdate, WaitForEndOfFrame coroutines, and finally the objects destroyed
    /// during the frame.
    /// </summary>
    public static class EngineLoop
    {
        /// <summary>Runs frameCount frames.</summary>
        public static void RunFrames(int frameCount)
        {
            MainThreadContext.Install();
            for (var i = 0; i < frameCount; i++) Engine.Frame();
        }
    }

    /// <summary>Bookkeeping behind the object model and the frame loop.</summary>
    internal static class Engine
    {
        private static readonly List<GameObject> gameObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        private static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        private static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>While positive, activation of new components waits (used while fields are filled and clones built).</summary>
        private static int batchDepth;
        private static readonly List<Component> batchPending = new List<Component>();

        #region Frame

        internal static void Frame()
        {
            Time.BeginFrame();
            RunStarts();
            // FixedUpdate runs exactly once per frame here, unlike Unity, which runs it zero or
            // more times a frame depending on Time.fixedDeltaTime and the time that has passed.
            ForEachBehaviour("FixedUpdate");
            PollOperations();
            ForEachBehaviour("Update");
            Coroutines.ResumeAfterUpdate();
            MainThreadContext.RunPosted();
            ForEachBehaviour("LateUpdate");
            Coroutines.ResumeEndOfFrame();
            // Objects destroyed during this frame are still alive while the WaitForEndOfFrame
            // coroutines above resume, unlike Unity, which destroys them before rendering and so
            // before those coroutines run.
            ProcessDestroyQueue(false);
        }

        private static void RunStarts()
        {
            // Start may add components whose Start must also run before this frame's updates.
            for (var guard = 0; guard < 100 && startQueue.Count > 0; guard++)
            {
                var ready = startQueue.Where(mb => !IsAliveBehaviour(mb) || mb.isActiveAndEnabled).ToArray();
                if (ready.Length == 0) break;
                foreach (var mb in ready) startQueue.Remove(mb);
                foreach (var mb in ready)
                {
                    if (!IsAliveBehaviour(mb) || mb.started || !mb.isActiveAndEnabled) continue;
                    mb.started = true;
                    var result = Send(mb, "Start");
                    if (result is IEnumerator routine && mb.gameObject.activeInHierarchy) Coroutines.Start(mb, routine);
                }
            }
        }

        private static bool IsAliveBehaviour(MonoBehaviour mb) => Object.IsAlive(mb) && mb.gameObject != null;

        private static void ForEachBehaviour(string message)
        {
            foreach (var mb in behaviours.ToArray())
            {
                if (mb.started && Object.IsAlive(mb) && mb.isActiveAndEnabled) Send(mb, message);
            }
        }

        internal static void TrackOperation(AsyncOperation operation)
        {
            if (!operations.Contains(operation)) operations.Add(operation);
        }

        internal static void PollOperations()
        {
            foreach (var op in operations.ToArray())
            {
                bool done;
                try
                {
                    done = op.Poll();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                }
                if (!done) continue;
                operations.Remove(op);
                try
                {
                    op.Complete();
                }
                catch (Exception e)
                {
                    // A failing completed handler is logged, as Unity does, and the frame goes on.
                    Debug.LogException(e);
                }
            }
        }

        #endregion

        #region Messages

        private static MethodInfo FindMessage(Type type, string name)
        {
            var key = (type, name);
            if (messageCache.TryGetValue(key, out var cached)) return cached;
            MethodInfo found = null;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 0 && !m.IsGenericMethodDefinition);
                if (found != null) break;
            }
            messageCache[key] = found;
            return found;
        }

        /// <summary>Calls a message method if the behaviour has one; an exception is logged, as Unity does.</summary>
        internal static object Send(MonoBehaviour mb, string message)
        {
            var method = FindMessage(mb.GetType(), message);
            if (method == null) return null;
            try
            {
                return method.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, mb);
                return null;
            }
        }

        #endregion

        #region Objects and components

        internal static void RegisterGameObject(GameObject go)
        {
            MainThreadContext.Install();
            gameObjects.Add(go);
        }

        internal static IEnumerable<GameObject> AllGameObjects() => gameObjects.Where(Object.IsAlive).ToArray();

        internal static IEnumerable<GameObject> RootObjects() =>
            gameObjects.Where(go => Object.IsAlive(go) && go.transform.parent == null).ToArray();

        internal static int RootIndex(Transform t) =>
            RootObjects().Where(go => go.scene == t.gameObject.scene).Select(go => go.transform).ToList().IndexOf(t);

        /// <summary>The object and its descendants, depth first; inactive branches are skipped unless asked for.</summary>
        internal static IEnumerable<GameObject> Walk(GameObject root, bool includeInactive)
        {
            if (!Object.IsAlive(root) || (!includeInactive && !root.activeInHierarchy)) yield break;
            yield return root;
            foreach (var child in root.transform.children.ToArray())
            foreach (var go in Walk(child.gameObject, includeInactive))
                yield return go;
        }

        internal static Object[] FindAll(Type type, bool includeInactive)
        {
            var found = new List<Object>();
            foreach (var go in gameObjects.ToArray())
            {
                if (!Object.IsAlive(go) || (!includeInactive && !go.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (var c in go.components)
                {
                    if (Object.IsAlive(c) && type.IsInstanceOfType(c)) found.Add(c);
                }
            }
            var array = Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Count);
            for (var i = 0; i < found.Count; i++) array.SetValue(found[i], i);
            return (Object[])array;
        }

        /// <summary>Creates a component on go (knowing its object from its constructor on) and lists it.</summary>
        internal static Component CreateComponent(GameObject go, Type type, bool activate)
        {
            Component c;
            Component.constructingOwner = go;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException ?? e;
            }
            finally
            {
                Component.constructingOwner = null;
            }
            c.owner = go;
            if (c is Transform replacement && go.components.Count > 0 && go.components[0] is Transform old)
            {
                // A RectTransform replaces the plain Transform and takes over its place in the hierarchy.
                var parent = old.parent;
                var index = old.GetSiblingIndex();
                var children = old.children.ToArray();
                old.SetParent(null, false);
                go.components[0] = replacement;
                replacement.localPosition = old.localPosition;
                replacement.localRotation = old.localRotation;
                replacement.localScale = old.localScale;
                foreach (var child in children) child.SetParent(replacement, false);
                if (parent != null)
                {
                    replacement.SetParent(parent, false);
                    replacement.SetSiblingIndex(index);
                }
                old.isDestroyed = true;
            }
            else
            {
                go.components.Add(c);
            }
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (activate) Activate(c);
            return c;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (!Object.IsAlive(go)) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || type.ContainsGenericParameters)
            {
                Debug.LogError($"AddComponent asking for invalid type '{type}'.");
                return null;
            }
            if (type == typeof(Transform)) return null;
            if (type == typeof(RectTransform) && go.transform is RectTransform) return null;
            if (type.IsDefined(typeof(DisallowMultipleComponent), true) && go.GetComponent(type) != null)
            {
                Debug.LogWarning($"Can't add component '{type.Name}' to {go.name} because such a component is already added to the game object!");
                return null;
            }

            BeginBatch();
            Component c;
            try
            {
                foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
                {
                    foreach (var required in require.types)
                    {
                        if (required != null && !required.IsAbstract && go.GetComponent(required) == null &&
                            typeof(Component).IsAssignableFrom(required))
                            AddComponent(go, required);
                    }
                }
                c = CreateComponent(go, type, false);
                SerializedFields.Fill(c);
                batchPending.Add(c);
            }
            finally
            {
                EndBatch();
            }
            return c;
        }

        internal static void BeginBatch() => batchDepth++;

        internal static void EndBatch()
        {
            if (--batchDepth > 0) return;
            var pending = batchPending.ToArray();
            batchPending.Clear();
            foreach (var c in pending) Activate(c);
        }

        internal static void AddToBatch(Component c) => batchPending.Add(c);

        #endregion

        #region Activation

        /// <summary>Awake (once) and OnEnable for a component whose object is active.</summary>
        internal static void Activate(Component c)
        {
            if (batchDepth > 0)
            {
                if (!batchPending.Contains(c)) batchPending.Add(c);
                return;
            }
            if (!(c is MonoBehaviour mb) || !Object.IsAlive(mb) || mb.gameObject == null || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
                if (!Object.IsAlive(mb) || !mb.gameObject.activeInHierarchy) return;
            }
            if (mb.enabled && !mb.enableNotified)
            {
                mb.enableNotified = true;
                Send(mb, "OnEnable");
                if (!mb.started && !mb.startQueued)
                {
                    mb.startQueued = true;
                    startQueue.Add(mb);
                }
            }
        }

        private static void Deactivate(Component c, bool stopCoroutines)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (mb.enableNotified)
            {
                mb.enableNotified = false;
                Send(mb, "OnDisable");
            }
            if (stopCoroutines) Coroutines.StopAll(mb);
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !Object.IsAlive(mb) || mb.gameObject == null || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled) Activate(mb);
            else Deactivate(mb, false);
        }

        /// <summary>Each object under root with whether it is active in the hierarchy now.</summary>
        internal static List<KeyValuePair<GameObject, bool>> CaptureActivity(Transform root)
        {
            var list = new List<KeyValuePair<GameObject, bool>>();
            if (root == null || root.gameObject == null) return list;
            foreach (var go in Walk(root.gameObject, true)) list.Add(new KeyValuePair<GameObject, bool>(go, go.activeInHierarchy));
            return list;
        }

        internal static void ApplyActivityChange(List<KeyValuePair<GameObject, bool>> before)
        {
            foreach (var pair in before)
            {
                var go = pair.Key;
                if (!Object.IsAlive(go)) continue;
                var now = go.activeInHierarchy;
                if (now == pair.Value) continue;
                foreach (var c in go.components.ToArray())
                {
                    if (!Object.IsAlive(c)) continue;
                    if (now) Activate(c);
                    else Deactivate(c, true);
                }
            }
        }

        #endregion

        #region Destroy

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (destroyQueue.Any(p => ReferenceEquals(p.Key, obj))) return;
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, delay > 0f ? Time.time + delay : float.NegativeInfinity));
        }

        internal static void ProcessDestroyQueue(bool all)
        {
            var due = destroyQueue.Where(p => all || p.Value <= Time.time).ToArray();
            foreach (var p in due)
            {
                destroyQueue.Remove(p);
                DestroyNow(p.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.IsAlive(obj)) return;
            switch (obj)
            {
                case GameObject go:
                    DestroyGameObject(go);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    break;
                case Component c:
                    DestroyComponent(c);
                    break;
                default:
                    obj.isDestroyed = true;
                    break;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Deactivate(mb, true);
                if (mb.awoken) Send(mb, "OnDestroy");
                behaviours.Remove(mb);
                startQueue.Remove(mb);
            }
            c.owner?.components.Remove(c);
            c.isDestroyed = true;
        }

        private static void DestroyGameObject(GameObject go)
        {
            var all = Walk(go, true).ToArray();
            foreach (var g in all)
            {
                if (!g.activeInHierarchy) continue;
                foreach (var c in g.components.ToArray()) Deactivate(c, true);
            }
            foreach (var g in all)
            {
                foreach (var c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb)
                    {
                        Coroutines.StopAll(mb);
                        if (mb.awoken) Send(mb, "OnDestroy");
                        behaviours.Remove(mb);
                        startQueue.Remove(mb);
                    }
                }
            }
            go.transform.DetachFromParentForDestroy();
            foreach (var g in all)
            {
                foreach (var c in g.components) c.isDestroyed = true;
                g.isDestroyed = true;
                gameObjects.Remove(g);
            }
        }

        /// <summary>Destroys every root object of the given scene that is still in it.</summary>
        internal static void DestroyScene(Scene scene)
        {
            foreach (var root in RootObjects().Where(go => go.scene == scene)) DestroyNow(root);
        }

        #endregion
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }
}
