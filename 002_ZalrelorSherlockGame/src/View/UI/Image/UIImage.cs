/*
 * Wraps a Unity UI Image so its sprite can be set directly or taken from a resource that may still
 * be loading. Assigning `resource` unsubscribes from the previous resource and shows whatever
 * sprite data the new one already holds, or clears the image. If the new resource is still loading
 * or has no data, it also subscribes for completion. When loading completes, the sprite is
 * refreshed from the resource and the subscription is removed. SetSprite detaches any resource
 * first, so a pending load cannot overwrite a sprite set by hand. Dispose disposes the bound
 * resource and forgets it.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Remote;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Core.Result;
using UnityEngine;
using UnityEngine.UI;

namespace Zalrelor.Sherlock.Game.View.UI.Image
{
    public class UIImage : UnityEngine.UI.Image, IUIImage, IImage, IDisposable
    {
        /// <summary>
        /// The `new` keyword hides any inherited member with this name. This one reads and writes
        /// the transform's world position.
        /// </summary>
        public new Vector3 position
        {
            get { return this.transform.position; }
            set { this.transform.position = value; }
        }

        public float scaleX
        {
            get { return this.transform.localScale.x; }
            set
            {
                // localScale returns a Vector3 copy, so one axis is changed on a local copy that
                // is then assigned back. Writing trans.localScale.x directly does not compile.
                var trans = this.transform;
                var scale = trans.localScale;
                scale.x = value;
                trans.localScale = scale;
            }
        }

        public float scaleY
        {
            get { return this.transform.localScale.y; }
            set
            {
                var trans = this.transform;
                var scale = trans.localScale;
                scale.y = value;
                trans.localScale = scale;
            }
        }

        /// <summary>
        /// Maps to this component's enabled flag, not to the GameObject's active state.
        /// </summary>
        public new bool isEnabled
        {
            get { return this.enabled; }
            set { this.enabled = value; }
        }

        public bool isSelfActive
        {
            get { return this.gameObject.activeSelf; }
        }

        public bool isActiveInHierarchy
        {
            get { return this.gameObject.activeInHierarchy; }
        }

        #region IImage

        /// <summary>
        /// Null when the sprite was set directly or when nothing is bound.
        /// </summary>
        private IResource<ISprite> _resource;

        /// <summary>Ресурс спрайта.</summary>
        public IResource<ISprite> resource
        {
            get { return this._resource; }
            set
            {
                // Assigning the resource already held does nothing, so the same listener is never
                // added twice.
                if (this._resource != value)
                {
                    // Detaches from the old resource so its later completion cannot replace the
                    // new sprite.
                    this._resource?.RemoveLoadDidComplete(this.OnResourceLoadComplete);
                    this._resource = value;

                    // Also runs when value is null, which sets the Unity sprite to null.
                    this.UpdateResourceSprite();

                    if (value != null)
                    {
                        // A resource that is already loaded and has data is shown at once and gets
                        // no listener. One that is still loading, or whose data is null, is shown
                        // as empty until its completion fires.
                        if (value.state.IsLoading() || value.data == null)
                            value.AddLoadDidComplete(this.OnResourceLoadComplete);
                    }
                }
            }
        }

        #endregion

        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }

        /// <summary>Установить спрайт.</summary>
        public void SetSprite(ISprite value)
        {
            // Goes through the setter so the old load listener is removed. The setter clears the
            // sprite, and the next line then replaces it.
            this.resource = null;
            this.InternalSetSprite(value);
        }

        /// <summary>
        /// Ignores the result argument and rereads data from the current resource. It then
        /// unsubscribes, so further completions of that resource no longer update the image.
        /// </summary>
        private void OnResourceLoadComplete(IResult<IRemoteModel> result)
        {
            this.UpdateResourceSprite();

            this._resource.RemoveLoadDidComplete(this.OnResourceLoadComplete);
        }

        private void UpdateResourceSprite()
        {
            this.InternalSetSprite(this._resource?.data);
        }

        private void InternalSetSprite(ISprite value)
        {
            // A null ISprite clears the Unity sprite.
            this.sprite = value != null ? value.GetSprite() : null;
        }

        public void Dispose()
        {
            if (this._resource != null)
            {
                // The image takes ownership of the bound resource: disposing the image disposes
                // the resource.
                this._resource.Dispose();
                this._resource = null;
            }
        }

        #region IBehaviour

        /// <summary>
        /// These explicit interface members forward to the inherited Unity Image and Object
        /// members.
        /// </summary>
        Sprite IUIImage.sprite
        {
            get { return this.sprite; }
            set { this.sprite = value; }
        }

        float IUIImage.fillAmount
        {
            get { return this.fillAmount; }
            set { this.fillAmount = value; }
        }

        string IBehaviour.name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        #endregion
    }
}
