/*
 * Converts objects to and from JSON text with OdinSerializer's JSON data format. UTF-8 converts
 * between the serializer's byte arrays and strings.
 */
using System;
using System.Text;
using Zalrelor.UnityCoreLib.Core.Exception;
using OdinSerializer;

namespace Zalrelor.Sherlock.Game.Component.Manager {
    public class SerializationManager : ISerializationManager {
        /// <summary>
        /// Сериализует объект в JSON.
        /// </summary>
        /// <param name="obj">сериализуемый объект.</param>
        /// <returns>сериализованный в JSON объект.</returns>
        public string ToJson(object obj) {
            if (obj == null) {
                throw new ArgumentNullException(nameof(obj));
            }

            // Any serializer failure is rethrown as InvalidOperationException with the original as
            // the inner exception, so callers catch one type for both directions.
            try {
                var bytes = SerializationUtility.SerializeValue(obj, DataFormat.JSON);
                return Encoding.UTF8.GetString(bytes);
            } catch (Exception exception) {
                throw new InvalidOperationException("Can't serialize value", exception);
            }
        }

        public TData FromJson<TData>(string json) {
            // Null or empty JSON is rejected before decoding, so that input raises the argument
            // exception rather than InvalidOperationException.
            if (string.IsNullOrEmpty(json)) {
                throw new ArgumentNullOrEmptyException(nameof(json), json);
            }

            try {
                return SerializationUtility.DeserializeValue<TData>(Encoding.UTF8.GetBytes(json), DataFormat.JSON);
            } catch (Exception exception) {
                throw new InvalidOperationException("Can't deserialize value", exception);
            }
        }
    }
}
