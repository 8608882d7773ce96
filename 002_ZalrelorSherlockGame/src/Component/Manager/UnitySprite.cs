using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Manager {
    /// <summary>
    /// Wraps a Unity Sprite; its texture wrapper is the one given, or one made for the sprite's
    /// own texture.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UnitySprite : ISprite {
        private readonly Sprite _sprite;
        private readonly ITexture2D _texture;

        public UnitySprite([NotNull] Sprite sprite, [CanBeNull] ITexture2D texture = null) {
            if (sprite == null) {
                throw new ArgumentNullException(nameof(sprite));
            }

            _sprite = sprite;
            _texture = texture ?? new UnityTexture2D(sprite.texture);
        }

        public Rect rect => _sprite.rect;

        public string name => _sprite.name;

        public ITexture2D texture => _texture;

        public Vector2[] uv => _sprite.uv;

        public Vector2[] vertices => _sprite.vertices;

        public ushort[] triangles => _sprite.triangles;

        /// <summary>
        /// Sprites share a texture when they are cut from the same Unity texture.
        /// </summary>
        public bool IsTextureSharing(ISprite sprite) {
            if (sprite == null) {
                throw new ArgumentNullException(nameof(sprite));
            }

            return sprite.GetSprite().texture == _sprite.texture;
        }

        public Sprite GetSprite() {
            return _sprite;
        }

        public override string ToString() {
            return "UnitySprite{name=" + name + "}";
        }
    }
}
