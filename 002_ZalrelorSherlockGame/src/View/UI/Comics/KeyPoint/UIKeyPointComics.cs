/*
 * Key-point comics page view that adds a description text to the shared comics image handling,
 * with the player's mouse name substituted into it. Setup must supply the player first; until then
 * DoUpdateView leaves the description untouched.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Game.View.UI.Image;
using Zalrelor.Sherlock.Game.View.UI.Text;
using Zalrelor.Sherlock.Support.Attribute;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Comics.KeyPoint
{
    public class UIKeyPointComics : UIComics<IKeyPointComicsPage>, IUIKeyPointComics
    {
        [SerializeField]
        private UITextMeshProField _descriptionDisplay;

        private IPlayer _player;

        public void Setup(IPlayer player)
        {
            if (player == null)
            {
                // Rejects null so that DoUpdateView's player check reflects only whether Setup has
                // run.
                throw new ArgumentNullException(nameof(player));
            }

            this._player = player;
        }

        protected override void DoUpdateView()
        {
            if (this._player != null)
            {
                if (this._descriptionDisplay?.value != null)
                {
                    // With no source the text is set to null; otherwise the localized description
                    // gets the player's mouseName via ReplaceMouseName.
                    this._descriptionDisplay.value.text = this.source?.localizedDesc.ReplaceMouseName(this._player.mouseName);
                }
            }
        }

        protected override void DoManagedDispose()
        {
            this._descriptionDisplay?.Dispose();
            this._descriptionDisplay = null;
            this._player = null;
        }
    }

    [System.Serializable]
    public class UIKeyPointComicsField : SerializableField<UIKeyPointComics, IUIKeyPointComics>
    {
    }
}
