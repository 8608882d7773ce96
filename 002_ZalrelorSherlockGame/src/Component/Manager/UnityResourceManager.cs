using System.Diagnostics.CodeAnalysis;
using Zalrelor.Sherlock.Game.Controller.Resource;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Manager {
    /// <summary>
    /// Loads assets from the engine's Resources folders.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UnityResourceManager : IResourceManager {
        /// <summary>
        /// Null when nothing of that type lies at the path.
        /// </summary>
        public TResourceType Load<TResourceType>(string path) where TResourceType : Object {
            return Resources.Load<TResourceType>(path);
        }

        public ITextAsset LoadTextAsset(string path) {
            var textAsset = Resources.Load<TextAsset>(path);
            return textAsset != null ? new UnityTextAsset(textAsset) : null;
        }
    }
}
