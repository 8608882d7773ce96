/*
 * Shows one sprite from a serialized list on a SpriteRenderer, chosen by spriteIndex, and drops
 * its references on dispose.
 */
using UnityEngine;
using Zalrelor.Sherlock.Game.View;

namespace Zalrelor.Sherlock.Game.Component
{
    public class SpriteSwitcher: DisposableEntityBehaviour, ISpriteSwitcher
    {
        [SerializeField] private Sprite[] _sprites;
        [SerializeField] private SpriteRenderer _spriteRenderer;

        private int _spriteIndex;

        public int spriteIndex
        {
            get => _spriteIndex;
            set
            {
                // Only a change of index applies a sprite. The index starts at 0, so assigning 0
                // first leaves the renderer's current sprite in place. The value must be a valid
                // index into _sprites, and if either reference is missing the index is still
                // stored.
                if (_spriteIndex != value)
                {
                    _spriteIndex = value;
                    if (_spriteRenderer != null && _sprites != null)
                    {
                        _spriteRenderer.sprite = _sprites[value];
                    }
                }
            }
        }

        public override string ToString()
        {
            return "SpriteSwitcher{}";
        }

        protected override void DoManagedDispose()
        {
            _sprites = null;
            _spriteRenderer = null;
            _spriteIndex = 0;
        }
    }
}
