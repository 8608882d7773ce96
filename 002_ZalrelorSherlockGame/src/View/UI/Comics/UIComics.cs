/*
 * Base view for a comics page: it shows the page image once its sprite resource is loaded, shows a
 * dummy image until then, and lets subclasses add their own content through DoUpdateView. Setting
 * source triggers UpdateView, which calls DoUpdateView first and then toggles image and dummy.
 * While the sprite is still loading, it subscribes to the resource's load completion and re-runs
 * UpdateView when loading succeeds. At most one resource subscription exists at a time.
 */
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.Model.Remote;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.UI.Image;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Comics
{
    public abstract class UIComics<TPageImageType> : UIComponent, IUIComics<TPageImageType>
        where TPageImageType : class, IComicsPage
    {
        [DisposeMode(DisposeModeType.Required)]
        [SerializeField]
        private UIImageField _image;

        [DisposeMode(DisposeModeType.Required)]
        [SerializeField]
        private UIImageField _dummy;

        private TPageImageType _source;

        private IResource<ISprite> _loadingRes;

        public TPageImageType source
        {
            get
            {
                return this._source;
            }

            set
            {
                // Reference comparison: reassigning the same page does not refresh the view.
                if (this._source != value)
                {
                    this._source = value;
                    this.UpdateView();
                }
            }
        }

        protected override void DoDispose()
        {
            base.DoDispose();

            // Unsubscribes from any pending load, so a late load completion no longer reaches this
            // view.
            this.AddLoadingResource(null);

            this._image?.Dispose();
            this._image = null;
            this._dummy?.Dispose();
            this._dummy = null;
            this._source = null;
        }

        private void UpdateView()
        {
            // Runs at the start of every UpdateView, before the image state changes.
            this.DoUpdateView();

            var image = this._image?.value;
            var dummy = this._dummy?.value;
            IResource<ISprite> spriteRes = this._source?.imageRes;
            if (spriteRes == null || !spriteRes.IsResourceLoaded())
            {

                if (image != null)
                {
                    image.SetActive(false);
                    image.resource = null;
                }

                if (dummy != null)
                {
                    dummy.SetActive(true);
                }

                // A null spriteRes here just drops any earlier subscription.
                this.AddLoadingResource(spriteRes);
            }
            else
            {
                this.AddLoadingResource(null);

                if (dummy != null)
                {
                    dummy.SetActive(false);
                }

                if (image != null)
                {
                    image.SetActive(true);
                    image.resource = this._source.imageRes;
                    // Resizes the image to its sprite's native size after each assignment.
                    image.SetNativeSize();
                }
            }
        }

        private void AddLoadingResource([CanBeNull] IResource<ISprite> resource)
        {
            // Unsubscribes from the previous resource before subscribing to the new one; passing
            // null only clears the subscription.
            this._loadingRes?.RemoveLoadDidComplete(this.OnLoadDidComplete);
            this._loadingRes = resource;
            this._loadingRes?.AddLoadDidComplete(this.OnLoadDidComplete);
        }

        private void OnLoadDidComplete(IResult<IRemoteModel> res)
        {
            // Failed loads are ignored, leaving the dummy visible.
            if (res.error == null)
            {
                this.UpdateView();
            }
        }

        protected abstract void DoUpdateView();
    }
}
