// Stand-in for OdinSerializer's SerializationUtility: the JSON format is handed on to
// Newtonsoft.Json. As with Unity's serialization, the fields of an object are written: public
// ones and those marked with an attribute named SerializeField. Each object carries its type
// name, so a value read back as an interface or base class comes back as the type it was.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace OdinSerializer
{
    /// <summary>Only JSON is used, so only JSON is here.</summary>
    public enum DataFormat
    {
        JSON
    }

    public static class SerializationUtility
    {
        private static readonly JsonSerializerSettings _settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            ContractResolver = new FieldContractResolver()
        };

        public static byte[] SerializeValue<T>(T value, DataFormat format)
        {
            // Serialized as object, so the root carries its type name too.
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value, typeof(object), _settings));
        }

        public static T DeserializeValue<T>(byte[] bytes, DataFormat format)
        {
            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(bytes), _settings);
        }

        /// <summary>Writes fields as Unity does: public ones and those marked SerializeField.</summary>
        private class FieldContractResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                for (var type = objectType; type != null && type != typeof(object); type = type.BaseType)
                {
                    members.AddRange(type
                        .GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.GetCustomAttributes().Any(a => a.GetType().Name == "SerializeField")))
                        .Where(f => !f.Name.Contains("k__BackingField")));
                }

                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }
        }
    }
}
