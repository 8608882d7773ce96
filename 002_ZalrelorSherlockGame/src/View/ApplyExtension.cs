using System;

namespace Zalrelor.Sherlock.Game.View
{
    /// <summary>
    /// Runs an action on a value and hands the value back, e.g. display?.Apply(it => it.text = s).
    /// </summary>
    public static class ApplyExtension
    {
        public static T Apply<T>(this T value, Action<T> action)
        {
            action(value);
            return value;
        }
    }
}
