/*
 * Shows a sprite on the attached SpriteRenderer, either set directly through SetSprite or taken
 * from a resource whose data may still be loading. Assigning a resource applies its current data
 * at once and, while it is loading or empty, subscribes to its load completion to apply the data
 * again later. Disposal drops the renderer and disposes the held resource.
 */
using Zalrelor.Sherlock.Game.Model.Remote;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Result;
using UnityEngine;
using Component = Zalrelor.Sherlock.Game.Component;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Image
{
    /// <summary>
    /// View картинки на сцене.
    /// </summary>
    [RequireComponent(typeof(SpriteRenderer))]
    public class SceneImage : DisposableEntityBehaviour, ISceneImage, IDisplayBehaviour, UI.IImage
    {
        [SerializeField]
        protected SpriteRenderer? _spriteRenderer;
        /// <summary>
        /// Maps the interface's name onto the Unity object's name.
        /// </summary>
        string? IBehaviour.name
        {
            get => base.name;
            set => base.name = value;
        }

        /// <summary>
        /// Активен ли представитель вообще.
        /// </summary>
        public bool isSelfActive => gameObject.activeSelf;

        public bool isActiveInHierarchy => gameObject.activeInHierarchy;

        public Transform transformRef => transform;

        /// <summary>
        /// Alpha of the sprite colour; red, green and blue are kept. Reads zero without a renderer.
        /// </summary>
        public float alpha
        {
            get => _spriteRenderer != null ? _spriteRenderer.color.a : 0f;
            set
            {
                if (_spriteRenderer == null) return;

                // SpriteRenderer.color returns a Color struct copy, so the alpha is changed on the
                // copy and written back.
                var color = _spriteRenderer.color;
                color.a = value;
                _spriteRenderer.color = color;
            }
        }

        private IResource<Zalrelor.Sherlock.Game.Component.Manager.ISprite>? _resource;

        public IResource<Zalrelor.Sherlock.Game.Component.Manager.ISprite>? resource
        {
            get => _resource;
            set
            {
                // Reassigning the same resource does nothing, so no duplicate subscription is
                // added.
                if (_resource != value)
                {
                    _resource?.RemoveLoadDidComplete(OnResourceLoadComplete);
                    _resource = value;

                    // Applies the new resource's data right away; a null resource or missing data
                    // clears the sprite.
                    UpdateResourceSprite();

                    // Subscribes only while the data is not ready; an already loaded resource
                    // needs no callback.
                    if (value != null
                        && (RemoteModelLoadStateUtil.IsLoading(value.state)
                            || value.data == null))
                    {
                        value.AddLoadDidComplete(OnResourceLoadComplete);
                    }
                }
            }
        }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void SetSprite(Zalrelor.Sherlock.Game.Component.Manager.ISprite? value)
        {
            // Clearing the resource first unsubscribes from its load, so a later completion cannot
            // replace the sprite set here.
            resource = null;

            InternalSetSprite(value);
        }

        /// <summary>
        /// Код перерисовки спрайта при смене на кастомном потомке,
        /// если SetSprite недостаточно.
        /// </summary>
        protected virtual void SpriteDidChange()
        {
        }

        protected override void DoManagedDispose()
        {
            _spriteRenderer = null;

            // The view disposes the resource it holds, so one resource should not be shared with
            // other holders.
            _resource?.Dispose();
            _resource = null;
        }

        private void OnResourceLoadComplete(IResult result)
        {
            UpdateResourceSprite();

            // The callback runs once and then removes itself.
            _resource.RemoveLoadDidComplete(OnResourceLoadComplete);
        }

        private void UpdateResourceSprite()
        {
            InternalSetSprite(_resource?.data);
        }

        private void InternalSetSprite(Zalrelor.Sherlock.Game.Component.Manager.ISprite? value)
        {
            // Without a renderer the sprite is not stored and SpriteDidChange is not called.
            if (_spriteRenderer != null)
            {
                _spriteRenderer.sprite = value?.GetSprite();

                SpriteDidChange();
            }
        }

        public override string ToString()
        {
            return $"{nameof(SceneImage)}{{}}";
        }
    }
}
