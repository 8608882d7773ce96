/*
 * Reads an object graph from a byte array with BinaryReader, rebuilding objects by reflection.
 * Read dispatches on the expected type: strings, enums, primitives and arrays are read directly,
 * and anything else starts with a type name, is created without running a constructor, and gets
 * each serialized field read in turn, recursively. FindType looks the name up in the loaded
 * assemblies, and GetFields lists the fields base type first. The root is read as object, so the
 * data always begins with a type name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;

namespace Zalrelor.Sherlock.Game.Controller.Resource.Parse
{
    /// <summary>
    /// Reads an object graph from bytes written little-endian as by BinaryWriter. An object is its
    /// full type name ("" for null) followed by its fields: the public ones and those marked
    /// SerializeField, base type first, in declaration order. A string is a presence flag and the
    /// string, an array its length (-1 for null) and the items, an enum its underlying value, and
    /// any other primitive its value.
    /// </summary>
    public class SimpleBinaryFormatter : IDeserializator
    {
        /// <summary>
        /// Input that isn't a byte array throws ArgumentException; truncated data makes
        /// BinaryReader throw EndOfStreamException from inside Read.
        /// </summary>
        public object Deserialize(object value)
        {
            if (!(value is byte[] bytes)) throw new ArgumentException("Bytes expected", nameof(value));

            // Disposing the reader also disposes the memory stream it wraps.
            using (var reader = new BinaryReader(new MemoryStream(bytes)))
            {
                return Read(reader, typeof(object));
            }
        }

        private static object Read(BinaryReader reader, Type type)
        {
            // A string is a bool then the text: bytes 01 02 61 62 read as "ab", because ReadString
            // takes a 7-bit encoded length; a lone 00 gives null.
            if (type == typeof(string)) return reader.ReadBoolean() ? reader.ReadString() : null;

            // Enums read their underlying type first: an enum backed by byte reads one byte, then
            // Enum.ToObject converts it, even to a value with no named member.
            if (type.IsEnum) return Enum.ToObject(type, Read(reader, Enum.GetUnderlyingType(type)));

            if (type.IsPrimitive)
            {
                // Each primitive is read at its own width, for example 4 bytes for Int32 and 8 for
                // Double, little-endian as BinaryReader reads them.
                switch (Type.GetTypeCode(type))
                {
                    case TypeCode.Boolean: return reader.ReadBoolean();
                    case TypeCode.Byte: return reader.ReadByte();
                    case TypeCode.SByte: return reader.ReadSByte();
                    case TypeCode.Int16: return reader.ReadInt16();
                    case TypeCode.UInt16: return reader.ReadUInt16();
                    case TypeCode.Int32: return reader.ReadInt32();
                    case TypeCode.UInt32: return reader.ReadUInt32();
                    case TypeCode.Int64: return reader.ReadInt64();
                    case TypeCode.UInt64: return reader.ReadUInt64();
                    case TypeCode.Single: return reader.ReadSingle();
                    case TypeCode.Double: return reader.ReadDouble();
                    case TypeCode.Char: return reader.ReadChar();
                }
            }

            if (type.IsArray)
            {
                // The Int32 length comes first: 02 00 00 00 followed by 05 00 00 00 06 00 00 00
                // gives the int array {5, 6}.
                var length = reader.ReadInt32();
                // Any negative length, not only -1, returns null.
                if (length < 0) return null;

                var itemType = type.GetElementType();
                // Items are read with the declared element type, so an object-typed element still
                // starts with its type name while an int element does not.
                var array = Array.CreateInstance(itemType, length);
                for (var i = 0; i < length; i++) array.SetValue(Read(reader, itemType), i);

                return array;
            }

            var typeName = reader.ReadString();
            // An empty type name marks a null object, so a field declared as a class reads as null
            // from a single 00 byte.
            if (typeName.Length == 0) return null;

            var objectType = FindType(typeName);
            // No constructor and no field initialisers run, so any field absent from the list
            // keeps its default value.
            var result = RuntimeHelpers.GetUninitializedObject(objectType);
            // Fields are read in GetFields order, so the writer must use the same order; each
            // field's declared type decides how its bytes are read.
            foreach (var field in GetFields(objectType)) field.SetValue(result, Read(reader, field.FieldType));

            return result;
        }

        private static Type FindType(string fullName)
        {
            // Assemblies are searched in load order and the first match wins, so a full name
            // defined in two assemblies resolves to the earlier one.
            var type = AppDomain.CurrentDomain.GetAssemblies()
                .Select(assembly => assembly.GetType(fullName))
                .FirstOrDefault(found => found != null);

            // An unknown name throws InvalidDataException instead of returning null.
            return type ?? throw new InvalidDataException($"Type {fullName} not found");
        }

        private static FieldInfo[] GetFields(Type type)
        {
            // DeclaredOnly lists each level's own fields once, private ones included; a non-public
            // field counts when it carries an attribute whose type is named SerializeField, from
            // any namespace.
            var own = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .Where(field => field.IsPublic || field.GetCustomAttributes().Any(a => a.GetType().Name == "SerializeField"));

            // Recursion reaches object, whose BaseType is null, so the base type's fields come
            // before those of the derived class.
            return (type.BaseType == null ? own : GetFields(type.BaseType).Concat(own)).ToArray();
        }
    }
}
