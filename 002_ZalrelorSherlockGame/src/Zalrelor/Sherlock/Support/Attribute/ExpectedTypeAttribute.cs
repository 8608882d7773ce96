/*
 * Property attribute that holds an expected type. IsAssignableTo reports whether a value of that
 * type could be assigned to the given type; for example, an expected string passes against object.
 */
using System;
using System.Reflection;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Support.Attribute
{
    [AttributeUsage(AttributeTargets.Property)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class ExpectedTypeAttribute : System.Attribute
    {
        private readonly Type _type;

        public ExpectedTypeAttribute(Type type)
        {
            _type = type;
        }

        public System.Type type => _type;

        public bool IsAssignableTo(System.Type actualType)
        {
            return actualType.GetTypeInfo().IsAssignableFrom(_type.GetTypeInfo());
        }
    }
}
