/*
 * Serializes objects to JSON and fills existing objects from JSON with Unity's JsonUtility, and
 * checks both calls against null input. Unlike the Odin-based SerializationManager, it offers
 * pretty printing and overwrites an existing instance instead of creating a new one.
 */
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;
using System;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Manager {
    public class UnityJsonManager : IJsonManager {
        /// <summary>
        /// Сериализует объект в JSON.
        /// </summary>
        /// <param name="obj">сериализуемый объект.</param>
        /// <param name="prettyPrint">признак форматирования результата.</param>
        /// <returns>сериализованный в JSON объект.</returns>
        public string ToJson(object obj, bool prettyPrint = false) {
            if (obj == null) {
                throw new ArgumentNullException(nameof(obj));
            }

            return JsonUtility.ToJson(obj, prettyPrint);
        }

        public void FromJsonOverwrite(string json, object objectToOverwrite) {
            // Both the text and the target are checked before JsonUtility.FromJsonOverwrite runs,
            // so an empty string fails at once with the argument exception.
            if (string.IsNullOrEmpty(json)) {
                throw new ArgumentNullOrEmptyException(nameof(json), json);
            }

            if (objectToOverwrite == null) {
                throw new ArgumentNullException(nameof(objectToOverwrite));
            }

            JsonUtility.FromJsonOverwrite(json, objectToOverwrite);
        }
    }
}
