/*
 * Marker attribute for properties that carries no data and only tags them.
 */
using System;

namespace Zalrelor.Sherlock.Game.View
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ExposePropertyAttribute : System.Attribute
    {
        public ExposePropertyAttribute()
        {
        }
    }
}
