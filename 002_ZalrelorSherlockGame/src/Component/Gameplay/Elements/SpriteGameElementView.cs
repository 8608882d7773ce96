/*
 * Displays an element state by swapping the SpriteRenderer's sprite for the serialized sprite
 * whose name equals the state. Subclasses can rewrite the state name first through PrepareState.
 * If no sprite matches, an error is logged and the current sprite stays on screen. SetSkin only
 * checks that its argument is not null or empty.
 */
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Gameplay.Elements
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class SpriteGameElementView : DisposableEntityBehaviour, IGameElementView
    {
        [UsedImplicitly]
        [SerializeField]
        private SpriteRenderer _spriteRenderer;

        [UsedImplicitly]
        [SerializeField]
        private Sprite[] _sprites = null;

        public void SetState(string state)
        {
            // The rewritten name is used both for the lookup and in the error message.
            state = PrepareState(state);
            var sprite = GetSpriteByName(state);
            if (sprite != null)
            {
                _spriteRenderer.sprite = sprite;
                return;
            }

            LogUtil.Error($"Sprite for state {state} not found: ({this})", nameof(SpriteGameElementView), nameof(SetState));
        }

        public void SetSkin(string skinName)
        {
            // A skin name of null or "" throws; any other value is accepted without further
            // effect.
            if (string.IsNullOrEmpty(skinName))
                throw new ArgumentNullOrEmptyException(nameof(skinName), skinName);
        }

        public override string ToString() => $"{nameof(SpriteGameElementView)}{{}}";

        protected virtual string PrepareState(string state)
        {
            return state;
        }

        protected override void DoManagedDispose()
        {
            _sprites = null;
            _spriteRenderer = null;
        }

        [CanBeNull]
        private Sprite GetSpriteByName([NotNull] string spriteName)
        {
            var sprites = _sprites;
            // The scan is linear and compares exact names; if names repeat, the first matching
            // sprite wins and null entries are skipped.
            foreach (var sprite in sprites)
            {
                if (sprite != null && sprite.name == spriteName)
                    return sprite;
            }

            return null;
        }
    }
}
