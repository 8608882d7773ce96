/*
 * Fills each product's imageRes with the controller's sprite resource and loads the sprites that
 * are not yet loaded. DoExecute skips null products and products whose resource already has data.
 * For the rest it reuses an existing asset or gets one from the callback and stores the resource.
 * It then collects load tasks in a single TaskSequence that runs as a child, and succeeds at once
 * when nothing needs loading.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    /// <summary>
    /// Задача получения картинок продуктов.
    /// </summary>
    public class LoadProductImagesTask<TModel> : ResourceTask where TModel : class, IImageProduct
    {
        /// <summary>
        /// Enumerated once, in DoExecute, not at construction.
        /// </summary>
        private System.Collections.Generic.IEnumerable<TModel> _imageProducts;
        private Func<TModel, IAsset> _getImageAsset;
        private IResourceController _resourceController;

        public LoadProductImagesTask([NotNull] IResourceController resourceController, [NotNull] System.Collections.Generic.IEnumerable<TModel> imageProducts, [NotNull] Func<TModel, IAsset> getImageAsset)
        {
            if(resourceController == null)
            {
                throw new ArgumentNullException(nameof(resourceController));
            }
            if(imageProducts == null)
            {
                throw new ArgumentNullException(nameof(imageProducts));
            }
            if (getImageAsset == null)
            {
                throw new ArgumentNullException(nameof(getImageAsset));
            }

            this._imageProducts = imageProducts;
            this._getImageAsset = getImageAsset;
            this._resourceController = resourceController;
        }

        #region ResourceTask inheritance

        protected override void DoExecute()
        {
            var imageProducts = this._imageProducts;
            var getImageAsset = this._getImageAsset;
            var resourceController = this._resourceController;

            var iconLoadSequence = new TaskSequence();

            foreach (var imageProduct in imageProducts)
            {
                if (imageProduct == null)
                {
                    continue;
                }

                var resource = imageProduct.imageRes;
                if (resource?.data == null) // Иконка ещё не подгружена
                {
                    IAsset asset = resource?.asset;

                    if (asset == null)
                    {
                        // Only products without a resource asset reach the callback, and the
                        // controller's resource is stored on the product before the loaded check.
                        asset = getImageAsset(imageProduct);
                        imageProduct.imageRes = resourceController.GetResource<ISprite>(asset);
                    }

                    if (!resourceController.IsResourceLoaded<ISprite>(asset))
                    {
                        iconLoadSequence.Add(resourceController.CreateLoadResource<ISprite>(asset), 1.0f);
                    }
                }
            }

            // Each queued sprite has weight 1.0, so two sprites count equally in the sequence.
            // With none queued, Succeed is called instead of running an empty sequence.
            if (iconLoadSequence.size > 0)
            {
                this.ExecuteChildTaskAndComplete(iconLoadSequence);
            }
            else
            {
                this.Succeed();
            }
        }

        protected override void DoInterrupt()
        {
        }

        /// <summary>
        /// Only references are cleared; the products and the resources stored on them are left as
        /// they are.
        /// </summary>
        protected override void DoManagedDispose()
        {
            this._imageProducts = null;
            this._getImageAsset = null;
            this._resourceController = null;
        }

        #endregion
    }
}
