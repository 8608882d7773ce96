using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.UnityCoreLib.Task;
using DG.Tweening;

namespace Sherlock.Tests.Gameplay
{
    /// <summary>
    /// Stand-in for the engine side of an interface (views, windows, UI): properties keep what is
    /// set, interface results are stand-ins themselves, and a task or animation completes as soon
    /// as it runs. Calls are recorded.
    /// </summary>
    public class Stand<T> : DispatchProxy where T : class
    {
        public readonly List<(string name, object[] args)> calls = new List<(string, object[])>();
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        public readonly Dictionary<string, Func<object[], object>> answers = new Dictionary<string, Func<object[], object>>();
        private SequenceAnimation _task;

        /// <summary>
        /// A stand-in that answers each named member (a property getter is get_name) with its value.
        /// </summary>
        public static T New(params (string member, object value)[] values)
        {
            var stand = (T) Make(typeof(T));
            foreach (var (member, value) in values) Of(stand).answers[member] = args => value;
            return stand;
        }

        /// <summary>
        /// A task that runs until the test ends, as a window that stays open.
        /// </summary>
        public static T Pending()
        {
            var task = new SequenceAnimation();
            task.Add(new WaitForEventAnimation(Stand<IAnimationEventDispatcher>.New(), "Closed"));
            return (T) Make(typeof(T), task);
        }

        public static object Make(Type type, SequenceAnimation task = null)
        {
            var stand = DispatchProxy.Create(type, typeof(Stand<>).MakeGenericType(type));
            if (typeof(ITask<object>).IsAssignableFrom(type))
                typeof(Stand<>).MakeGenericType(type).GetField(nameof(_task), BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(stand, task ?? new SequenceAnimation());
            return stand;
        }

        public static Stand<T> Of(T value) => (Stand<T>) (object) value;

        protected override object Invoke(MethodInfo method, object[] args)
        {
            calls.Add((method.Name, args));
            if (_task != null && method.DeclaringType.IsAssignableFrom(typeof(SequenceAnimation))
                && method.DeclaringType.IsInterface)
            {
                var map = typeof(SequenceAnimation).GetInterfaceMap(method.DeclaringType);
                var target = map.TargetMethods[Array.IndexOf(map.InterfaceMethods, method)];
                return target.Invoke(_task, args);
            }

            var parameters = method.GetParameters();
            for (var i = 0; i < parameters.Length; i++)
            {
                if (parameters[i].IsOut)
                    args[i] = Answer(parameters[i].ParameterType.GetElementType(), args);
            }

            var name = method.Name;
            if (answers.TryGetValue(name, out var answer)) return answer(args);
            if (name.StartsWith("set_") && args.Length == 1)
            {
                _values["get_" + name.Substring(4)] = args[0];
                return null;
            }

            var type = method.ReturnType;
            if (type == typeof(void)) return null;
            var key = name + string.Join(",", method.GetGenericArguments().Select(t => t.Name));
            if (_values.TryGetValue(key, out var value)) return value;
            if (type.IsValueType || typeof(ITask<object>).IsAssignableFrom(type) || typeof(Tween).IsAssignableFrom(type))
                return Answer(type, args);
            if (type.IsInterface && !type.IsGenericType || type.IsInterface && type.Namespace.StartsWith("Zalrelor"))
                value = Make(type);
            else if (type.IsArray)
                value = Array.CreateInstance(type.GetElementType(), 0);
            _values[key] = value;
            return value;
        }

        /// <summary>
        /// A value of the type that a call answers with: animations, tasks and tweens are new each
        /// time and finish at once (a tween runs the callbacks given with the call).
        /// </summary>
        public static object Answer(Type type, object[] args)
        {
            if (type.IsValueType) return Activator.CreateInstance(type);
            if (type.IsAssignableFrom(typeof(SequenceAnimation))) return new SequenceAnimation();
            if (type.IsAssignableFrom(typeof(Sequence)))
            {
                var sequence = DOTween.Sequence().SetUpdate(UpdateType.Manual);
                foreach (var callback in args.OfType<TweenCallback>()) sequence.AppendCallback(callback);
                return sequence;
            }
            return type.IsInterface ? Make(type) : null;
        }
    }
}
