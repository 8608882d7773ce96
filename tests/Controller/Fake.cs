using System;
using System.Collections.Generic;
using System.Reflection;

namespace Sherlock.Tests.Controller
{
    /// <summary>
    /// Stand-in for any interface: records each call and answers from Returns by member name
    /// (a property getter is get_name), else with the default value.
    /// </summary>
    public class Fake<T> : DispatchProxy where T : class
    {
        public readonly Dictionary<string, Func<object[], object>> Returns = new Dictionary<string, Func<object[], object>>();
        public readonly List<(string name, object[] args)> Calls = new List<(string, object[])>();

        public static Fake<T> New() => (Fake<T>)(object)Create<T, Fake<T>>();

        public T Object => (T)(object)this;

        public Fake<T> Returning(string member, object value)
        {
            Returns[member] = args => value;
            return this;
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            Calls.Add((method.Name, args));
            if (Returns.TryGetValue(method.Name, out var answer)) return answer(args);

            var type = method.ReturnType;
            return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }
    }
}
