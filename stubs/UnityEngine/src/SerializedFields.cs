// Stands in for the Unity engine (scene and prefab deserialisation, Instantiate): a plain replacement that lets the project's code run outside Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Stands in for the data that a scene or prefab would give a new component. The fields Unity serializes
    /// (public, or marked [SerializeField]; not static, readonly or [NonSerialized]; base class first) are filled generically:
    /// a null string becomes "", a null array or List an empty one, a null GameObject field a blank child
    /// object, a null field of a Component type a blank child object carrying that component (a bare Transform field
    /// a blank object beside the host, a place the host may be moved under), and a field of a
    /// [Serializable] class a new instance whose own fields are filled the same way. A type already being
    /// filled further up is left null (cycle guard), and nesting stops at ten levels, as in Unity. A null Sprite
    /// field gets a blank sprite (missing art).
    /// </summary>
    internal static class SerializedFields
    {
        private const int MaxDepth = 10;
        internal static readonly Assembly EngineAssembly = typeof(Object).Assembly;
        private static readonly List<Type> fillPath = new List<Type>();

        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false) &&
            (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) &&
            !typeof(Delegate).IsAssignableFrom(f.FieldType);

        /// <summary>The serialized fields of a project type, base classes included (the stand-in's own classes excluded).</summary>
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object) && t.Assembly != EngineAssembly; t = t.BaseType) chain.Insert(0, t);
            foreach (var t in chain)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                             .OrderBy(f => f.MetadataToken))
                {
                    if (IsSerialized(f)) yield return f;
                }
            }
        }

        internal static bool IsSerializableClass(Type t) =>
            t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && t != typeof(string) &&
            !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) &&
            t.IsDefined(typeof(SerializableAttribute), false) && !IsSystemType(t) &&
            t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;

        private static bool IsSystemType(Type t) =>
            t.Assembly == typeof(object).Assembly || (t.Namespace != null && t.Namespace.StartsWith("System"));

        internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        internal static void Fill(Component component)
        {
            var type = component.GetType();
            fillPath.Add(type);
            try
            {
                FillFields(component, type, 0, component.transform);
            }
            finally
            {
                fillPath.RemoveAt(fillPath.Count - 1);
            }
        }

        private static void FillFields(object target, Type type, int depth, Transform host)
        {
            foreach (var f in Fields(type))
            {
                var ft = f.FieldType;
                var value = f.GetValue(target);
                if (ft == typeof(string))
                {
                    if (value == null) f.SetValue(target, string.Empty);
                }
                else if (ft.IsArray)
                {
                    if (value == null) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                }
                else if (IsList(ft))
                {
                    if (value == null) f.SetValue(target, Activator.CreateInstance(ft));
                }
                else if (ft == typeof(GameObject))
                {
                    if (!Object.IsAlive(value as Object)) f.SetValue(target, BlankChild(f.Name, host));
                }
                else if (ft == typeof(Sprite))
                {
                    if (!Object.IsAlive(value as Object)) f.SetValue(target, BlankSprite(f.Name));
                }
                else if (typeof(Component).IsAssignableFrom(ft))
                {
                    if (Object.IsAlive(value as Object) || ft.IsAbstract || ft.ContainsGenericParameters || fillPath.Contains(ft)) continue;
                    // A bare Transform field is a place (an anchor, a position): its blank object goes beside the host,
                    // not inside it, so that the host can be moved under it.
                    var place = typeof(Transform).IsAssignableFrom(ft) && host != null && host.parent != null;
                    var child = BlankChild(f.Name, place ? host.parent : host);
                    var component = child.GetComponent(ft) ?? Engine.AddComponent(child, ft);
                    f.SetValue(target, component);
                }
                else if (depth < MaxDepth && IsSerializableClass(ft))
                {
                    if (value == null)
                    {
                        if (fillPath.Contains(ft)) continue;
                        value = Activator.CreateInstance(ft, true);
                        f.SetValue(target, value);
                    }
                    else if (fillPath.Contains(value.GetType()))
                    {
                        continue;
                    }
                    var actual = value.GetType();
                    fillPath.Add(actual);
                    try
                    {
                        FillFields(value, actual, depth + 1, host);
                    }
                    finally
                    {
                        fillPath.RemoveAt(fillPath.Count - 1);
                    }
                }
            }
        }

        /// <summary>Missing art: a blank sprite over one shared blank 1x1 texture (one atlas, as sprites of a sheet share).</summary>
        internal static Sprite BlankSprite(string fieldName)
        {
            if (_blankTexture == null) _blankTexture = new Texture2D(1, 1) { name = "Blank" };
            var sprite = Sprite.Create(_blankTexture, new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
            sprite.name = fieldName.TrimStart('_');
            return sprite;
        }

        private static Texture2D _blankTexture;

        internal static GameObject BlankChild(string fieldName, Transform host)
        {
            var name = fieldName.StartsWith("m_") ? fieldName.Substring(2) : fieldName.TrimStart('_');
            var child = new GameObject(name.Length > 0 ? name : fieldName);
            if (host != null)
            {
                if (host is RectTransform) Engine.AddComponent(child, typeof(RectTransform));
                child.transform.SetParent(host, false);
            }
            return child;
        }
    }

    /// <summary>Instantiate: copies an object tree with the same components and their serialized values.</summary>
    internal static class Cloner
    {
        private const int MaxDepth = 10;

        private static readonly HashSet<Type> bookkeepingTypes = new HashSet<Type>
        {
            typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform)
        };

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace)
        {
            if (!Object.IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return CloneAsset(original);

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone;
            Engine.BeginBatch();
            try
            {
                clone = CloneTree(source, map);
                clone.name = source.name + "(Clone)";
                foreach (var pair in map.ToArray())
                {
                    if (pair.Key is Component from && !(from is Transform)) CopyComponent(from, (Component)pair.Value, map);
                }
                if (parent != null)
                {
                    if (worldSpace)
                    {
                        clone.transform.position = source.transform.position;
                        clone.transform.rotation = source.transform.rotation;
                    }
                    clone.transform.SetParent(parent, worldSpace);
                }
                foreach (var go in Engine.Walk(clone, true).Reverse())
                {
                    foreach (var c in go.components) Engine.AddToBatch(c);
                }
            }
            finally
            {
                Engine.EndBatch();
            }
            return original is Component ? map[original] : clone;
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = source.transform is RectTransform
                ? new GameObject(source.name, typeof(RectTransform))
                : new GameObject(source.name);
            go.SetActive(source.activeSelf);
            go.layer = source.layer;
            map[source] = go;
            map[source.transform] = go.transform;
            CopyEngineFields(source.transform, go.transform, map, true);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.ToArray())
            {
                if (c is Transform || !Object.IsAlive(c)) continue;
                map[c] = Engine.CreateComponent(go, c.GetType(), false);
            }
            foreach (var child in source.transform.children.ToArray())
            {
                var childClone = CloneTree(child.gameObject, map);
                childClone.transform.SetParent(go.transform, false);
            }
            return go;
        }

        private static void CopyComponent(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour fb && to is Behaviour tb) tb.enabled = fb.enabled;
            CopyEngineFields(from, to, map, false);
            foreach (var f in SerializedFields.Fields(from.GetType()))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
            }
        }

        /// <summary>Copies the values held by the stand-in's own component classes (sprites, texts, colours...).</summary>
        private static void CopyEngineFields(object from, object to, Dictionary<Object, Object> map, bool rectOnly)
        {
            for (var t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                if (t.Assembly != SerializedFields.EngineAssembly) continue;
                if (bookkeepingTypes.Contains(t) && !(rectOnly && t == typeof(RectTransform))) continue;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _:
                    return value;
                case Array array:
                    var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (var i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                    return copy;
            }
            var type = value.GetType();
            if (type.IsValueType) return value;
            if (SerializedFields.IsList(type))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) list.Add(CopyValue(item, map, depth + 1));
                return list;
            }
            if (SerializedFields.IsSerializableClass(type))
            {
                if (depth >= MaxDepth) return null;
                var instance = Activator.CreateInstance(type, true);
                if (type.Assembly == SerializedFields.EngineAssembly) CopyEngineFields(value, instance, map, false);
                foreach (var f in SerializedFields.Fields(type)) f.SetValue(instance, CopyValue(f.GetValue(value), map, depth + 1));
                return instance;
            }
            return value;
        }

        /// <summary>A copy of an asset (material, sprite, scriptable object...) with the same values.</summary>
        private static Object CloneAsset(Object original)
        {
            var type = original.GetType();
            var clone = (Object)Activator.CreateInstance(type, true);
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly) f.SetValue(clone, f.GetValue(original));
                }
            }
            clone.name = original.name + "(Clone)";
            return clone;
        }
    }
}
