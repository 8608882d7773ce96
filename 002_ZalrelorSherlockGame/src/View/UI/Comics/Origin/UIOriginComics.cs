/*
 * Origin comics page view that, on top of the shared image handling, feeds the page's speech
 * balloons to a data group of balloon renderers. Balloons are supplied only once the page image is
 * loaded, because each renderer sizes itself from that sprite. Before that the provider is
 * cleared, and the base class's load-complete callback re-runs DoUpdateView to fill them in.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Comics.Origin
{
    public class UIOriginComics : UIComics<IOriginComicsPage>, IUIOriginComics
    {
        [DisposeMode(DisposeModeType.Required)]
        [SerializeField]
        private ComicsBalloonTextDataGroupField _textsDataGroup;

        public override string ToString()
        {
            return this.DefaultToString(nameof(UIOriginComics));
        }

        protected override void DoUpdateView()
        {
            IComicsBalloonTextDataGroup textsDataGroup = this._textsDataGroup?.value;
            if (this.source?.imageRes == null || !this.source.imageRes.IsResourceLoaded())
            {
                if (textsDataGroup != null)
                {
                    textsDataGroup.SetDataProvider(null);
                }
            }
            else
            {
                if (textsDataGroup != null)
                {
                    textsDataGroup.SetDataProvider(this.source?.balloons);
                }
            }
        }

        /// <summary>
        /// Only the balloon group is disposed here; the image and dummy fields are handled in the
        /// base class's DoDispose.
        /// </summary>
        protected override void DoManagedDispose()
        {
            this._textsDataGroup?.Dispose();
            this._textsDataGroup = null;
        }
    }

    [System.Serializable]
    public class UIOriginComicsField : SerializableField<UIOriginComics, IUIOriginComics>
    {
    }
}
