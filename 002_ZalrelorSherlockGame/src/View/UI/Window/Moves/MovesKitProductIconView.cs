/*
 * Renders one AddMovesKitIcon by copying its icon resource into a serialized image on each data
 * change, and disposes that image field after the base renderer's own disposal.
 */
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Image;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Moves
{
    public class MovesKitProductIconView : DataRenderer<AddMovesKitIcon>, IMovesKitProductIconView
    {
        [SerializeField]
        private UIImageField _icon;

        public override string ToString()
        {
            return "MovesKitProductIconView{" + (_data != null ? _data.ToString() : "null") + "}";
        }

        /// <summary>
        /// Ignores the property name and refreshes the icon on every change. With no data or no
        /// image nothing is written, so the previous icon stays shown.
        /// </summary>
        protected override void OnDataChanged(string propertyName = null)
        {
            if (_data != null)
            {
                if (_icon?.value != null)
                {
                    _icon.value.resource = _data.iconRes;
                }
            }
        }

        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();

            _icon?.Dispose();
            _icon = null;
        }

        string IBehaviour.name
        {
            get { return base.name; }
            set { base.name = value; }
        }
    }
}
