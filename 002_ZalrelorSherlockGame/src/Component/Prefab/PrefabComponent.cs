using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Resources;
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Zalrelor.Sherlock.Game.Component.Prefab {
    /// <summary>
    /// Holds the asset that this visual object was built from.
    /// </summary>
    public class PrefabComponent : MonoBehaviour, IPrefabComponent {
        /// <summary>
        /// Ассет визуального объекта.
        /// </summary>
        public IAsset asset { get; set; }
    }
}
