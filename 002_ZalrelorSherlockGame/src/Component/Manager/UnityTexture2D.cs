/*
 * Wraps one Unity Texture2D that is fixed at construction. Width, height and name are read from it
 * on every access.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Manager {
    /// <summary>
    /// Wraps a Unity Texture2D.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UnityTexture2D : ITexture2D {
        private readonly Texture2D _texture;

        public UnityTexture2D([NotNull] Texture2D texture) {
            // Unity's overloaded null check also rejects a destroyed texture, so the wrapper
            // cannot be created around one.
            if (texture == null) {
                throw new ArgumentNullException(nameof(texture));
            }

            _texture = texture;
        }

        public int width => _texture.width;

        public int height => _texture.height;

        public string name => _texture.name;

        public Texture2D GetTexture() {
            return _texture;
        }
    }
}
