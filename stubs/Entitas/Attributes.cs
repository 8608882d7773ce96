// Small working replacement of the Entitas ECS (no registry serves it), written from the game's
// callers: the attributes that drive Entitas's code generator. Nothing reads them at run time
// except PostConstructor (Contexts runs the methods that carry it).
using System;

namespace Entitas.CodeGeneration.Attributes {

    /// <summary>Base of the generated context attributes ([Game], [State], ...): names the component's context.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct | AttributeTargets.Enum, AllowMultiple = true)]
    public class ContextAttribute : Attribute {

        public ContextAttribute(string contextName) {
        }
    }

    /// <summary>At most one entity of the context has the component.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct)]
    public class UniqueAttribute : Attribute {
    }

    public enum EventTarget {
        Any
    }

    /// <summary>The generator adds listener components for the component's changes.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct, AllowMultiple = true)]
    public class EventAttribute : Attribute {

        public EventAttribute(EventTarget eventTarget) {
        }
    }

    /// <summary>The field is the key of an EntityIndex.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class EntityIndexAttribute : Attribute {
    }

    /// <summary>The field is the key of a PrimaryEntityIndex.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class PrimaryEntityIndexAttribute : Attribute {
    }

    /// <summary>The generator leaves the component out.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct)]
    public class DontGenerateAttribute : Attribute {

        public DontGenerateAttribute(bool generateIndex = true) {
        }
    }

    /// <summary>Contexts runs the method once all contexts exist.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class PostConstructorAttribute : Attribute {
    }
}
