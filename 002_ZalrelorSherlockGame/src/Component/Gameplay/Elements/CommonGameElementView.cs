/*
 * A sprite element view that prepends a serialized prefix to every state name before the sprite
 * lookup.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Gameplay.Elements
{
    public class CommonGameElementView : SpriteGameElementView
    {
        [UsedImplicitly]
        [SerializeField]
        private string _prefix = null;

        public override string ToString() => $"{nameof(CommonGameElementView)}{{}}";

        protected override string PrepareState(string state)
        {
            // A null prefix joins as empty, so "open" stays "open"; with the prefix "door_" the
            // lookup uses "door_open".
            return _prefix + state;
        }
    }
}
