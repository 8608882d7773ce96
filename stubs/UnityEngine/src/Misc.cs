// Stands in for the Unity engine (JsonUtility, GUI, RectTransformUtility): a plain replacement that lets the project's code run outside Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// JSON of the fields Unity serializes (public or [SerializeField]): numbers, strings, bools, enums as numbers,
    /// nested [Serializable] classes and structs, arrays and Lists. Object references are written as instance ids
    /// and not read back.
    /// </summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return string.Empty;
            using (var stream = new System.IO.MemoryStream())
            {
                using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = prettyPrint }))
                {
                    WriteObject(writer, obj, 0);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null) throw new ArgumentNullException(nameof(objectToOverwrite));
            if (string.IsNullOrEmpty(json)) return;
            // Malformed text makes JsonDocument.Parse throw a System.Text.Json JsonException in
            // this stub, while Unity's JsonUtility throws an ArgumentException for a JSON parse
            // error.
            using (var document = JsonDocument.Parse(json))
            {
                ReadInto(document.RootElement, objectToOverwrite, 0);
            }
        }

        private static IEnumerable<(string name, Type type, Func<object, object> get, Action<object, object> set)> Members(Type type)
        {
            if (type.Assembly == SerializedFields.EngineAssembly && type.IsValueType)
            {
                var fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public);
                if (fields.Length > 0)
                {
                    foreach (var f in fields) yield return (f.Name, f.FieldType, f.GetValue, f.SetValue);
                }
                else
                {
                    // Private storage, named as Unity writes it: m_XMin -> xMin, <time>k__BackingField -> time.
                    foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic).OrderBy(f => f.MetadataToken))
                        yield return (JsonName(f.Name), f.FieldType, f.GetValue, f.SetValue);
                }
                yield break;
            }
            foreach (var f in SerializedFields.Fields(type))
                yield return (f.Name, f.FieldType, f.GetValue, f.SetValue);
        }

        private static string JsonName(string fieldName)
        {
            if (fieldName.StartsWith("<")) return fieldName.Substring(1, fieldName.IndexOf('>') - 1);
            var name = fieldName.StartsWith("m_") ? fieldName.Substring(2) : fieldName;
            return name.Length > 0 ? char.ToLowerInvariant(name[0]) + name.Substring(1) : fieldName;
        }

        private static void WriteObject(Utf8JsonWriter writer, object obj, int depth)
        {
            writer.WriteStartObject();
            foreach (var member in Members(obj.GetType()))
            {
                writer.WritePropertyName(member.name);
                WriteValue(writer, member.get(obj), member.type, depth + 1);
            }
            writer.WriteEndObject();
        }

        private static void WriteValue(Utf8JsonWriter writer, object value, Type type, int depth)
        {
            if (type == typeof(string))
            {
                writer.WriteStringValue((string)value ?? string.Empty);
                return;
            }
            if (type.IsEnum)
            {
                writer.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
                return;
            }
            switch (value)
            {
                case bool b:
                    writer.WriteBooleanValue(b);
                    return;
                case float f:
                    writer.WriteNumberValue(f);
                    return;
                case double d:
                    writer.WriteNumberValue(d);
                    return;
                case decimal m:
                    writer.WriteNumberValue(m);
                    return;
                case char c:
                    writer.WriteNumberValue(c);
                    return;
                case ulong ul:
                    writer.WriteNumberValue(ul);
                    return;
                case IConvertible conv when type.IsPrimitive:
                    writer.WriteNumberValue(conv.ToInt64(CultureInfo.InvariantCulture));
                    return;
                case Object o:
                    writer.WriteStartObject();
                    writer.WriteNumber("instanceID", Object.IsAlive(o) ? o.GetInstanceID() : 0);
                    writer.WriteEndObject();
                    return;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                writer.WriteStartObject();
                writer.WriteNumber("instanceID", 0);
                writer.WriteEndObject();
                return;
            }
            if (type.IsArray || SerializedFields.IsList(type))
            {
                var elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                writer.WriteStartArray();
                if (value != null)
                {
                    foreach (var item in (IEnumerable)value) WriteValue(writer, item, elementType, depth + 1);
                }
                writer.WriteEndArray();
                return;
            }
            if (depth > 10 || (value == null && !type.IsValueType && !SerializedFields.IsSerializableClass(type)))
            {
                writer.WriteNullValue();
                return;
            }
            if (value == null) value = Activator.CreateInstance(type, true);
            WriteObject(writer, value, depth);
        }

        private static void ReadInto(JsonElement element, object target, int depth)
        {
            if (element.ValueKind != JsonValueKind.Object) return;
            foreach (var member in Members(target.GetType()))
            {
                if (!element.TryGetProperty(member.name, out var value)) continue;
                if (Read(value, member.type, member.get(target), depth + 1, out var result)) member.set(target, result);
            }
        }

        private static bool Read(JsonElement element, Type type, object current, int depth, out object result)
        {
            result = null;
            try
            {
                if (type == typeof(string))
                {
                    if (element.ValueKind != JsonValueKind.String) return false;
                    result = element.GetString();
                    return true;
                }
                if (type == typeof(bool))
                {
                    if (element.ValueKind != JsonValueKind.True && element.ValueKind != JsonValueKind.False) return false;
                    result = element.GetBoolean();
                    return true;
                }
                if (type.IsEnum)
                {
                    if (element.ValueKind != JsonValueKind.Number) return false;
                    result = Enum.ToObject(type, element.GetInt64());
                    return true;
                }
                if (type.IsPrimitive || type == typeof(decimal))
                {
                    if (element.ValueKind != JsonValueKind.Number) return false;
                    result = Convert.ChangeType(element.GetDouble(), type, CultureInfo.InvariantCulture);
                    if (type != typeof(float) && type != typeof(double) && type != typeof(decimal))
                        result = Convert.ChangeType(element.GetDecimal(), type, CultureInfo.InvariantCulture);
                    return true;
                }
                if (typeof(Object).IsAssignableFrom(type)) return false;
                if (type.IsArray || SerializedFields.IsList(type))
                {
                    if (element.ValueKind != JsonValueKind.Array) return false;
                    var elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                    var items = new List<object>();
                    foreach (var item in element.EnumerateArray())
                    {
                        items.Add(Read(item, elementType, null, depth + 1, out var r) ? r : Default(elementType));
                    }
                    if (type.IsArray)
                    {
                        var array = Array.CreateInstance(elementType, items.Count);
                        for (var i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                        result = array;
                    }
                    else
                    {
                        var list = (IList)Activator.CreateInstance(type);
                        foreach (var item in items) list.Add(item);
                        result = list;
                    }
                    return true;
                }
                if (element.ValueKind != JsonValueKind.Object || depth > 10) return false;
                var instance = current ?? Activator.CreateInstance(type, true);
                ReadInto(element, instance, depth);
                result = instance;
                return true;
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException || e is MissingMethodException)
            {
                return false;
            }
        }

        private static object Default(Type type) => type.IsValueType ? Activator.CreateInstance(type) : null;
    }

    public enum TextAnchor
    {
        MiddleCenter = 4
    }

    public enum EventType
    {
        MouseDown = 0
    }

    /// <summary>A GUI event. There is no immediate-mode GUI here: OnGUI is never called and current stays null.</summary>
    public sealed class Event
    {
        public static Event current { get; set; }

        public EventType type { get; set; }
        public int button { get; set; }
    }

    public sealed class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public sealed class GUIStyle
    {
        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            if (other == null) return;
            alignment = other.alignment;
            fontSize = other.fontSize;
            normal.textColor = other.normal.textColor;
        }

        public GUIStyleState normal { get; } = new GUIStyleState();
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
    }

    public sealed class GUISkin
    {
        public GUIStyle label { get; } = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin { get; } = new GUISkin();

        /// <summary>Draws nothing: there is no screen.</summary>
        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    public static class RectTransformUtility
    {
        /// <summary>The ray through a screen point; a null camera means screen-space overlay (screen = world units).</summary>
        public static Ray ScreenPointToRay(Camera cam, Vector2 screenPos) =>
            cam != null ? cam.ScreenPointToRay(screenPos) : new Ray(new Vector3(screenPos.x, screenPos.y, -100f), Vector3.forward);

        /// <summary>The screen point on the rectangle's plane, in the rectangle's local space.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            if (rect == null) return false;
            var ray = ScreenPointToRay(cam, screenPoint);
            var normal = rect.rotation * new Vector3(0f, 0f, -1f);
            var denominator = Vector3.Dot(ray.direction, normal);
            if (Math.Abs(denominator) < 1E-9f) return false;
            // A plane behind the ray's origin gives a negative t, and this stub still returns that
            // point and true, while Unity's version returns false when the hit lies behind the
            // ray.
            var t = Vector3.Dot(rect.position - ray.origin, normal) / denominator;
            localPoint = rect.InverseTransformPoint(ray.GetPoint(t));
            return true;
        }
    }
}
