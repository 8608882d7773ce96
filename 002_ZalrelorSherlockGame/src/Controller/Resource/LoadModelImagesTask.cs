/*
 * Binds the generic model resource loader to a model's main image. GetResource reads imageRes and
 * SetResource stores the controller's resource there, so the base loader fills only that property.
 * No data-loader step is overridden, so loading starts directly, and the single-parameter form
 * fixes TData to object.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    public class LoadModelImagesTask<TModel, TData> : LoadModelsResourceTaskBase<TModel, TData, ISprite> where TModel : class, IImageModel where TData : class
    {
        public LoadModelImagesTask([NotNull] IResourceController resourceController, [NotNull] IEnumerable<TModel> models, [NotNull] Func<TModel, IAsset> getResourceAsset) : base(resourceController, models, getResourceAsset)
        {
        }

        protected override void DoManagedDispose()
        {
        }

        protected override void DoInterrupt()
        {
            
        }
        
        protected override IResource<ISprite> GetResource(TModel model)
        {
            return model.imageRes;
        }

        /// <summary>
        /// The base loader calls this only when the model had no asset yet; the resource stored
        /// here is then the one checked for loading.
        /// </summary>
        protected override void SetResource(TModel model, IResource<ISprite> resource)
        {
            model.imageRes = resource;
        }
    }
    
    public class LoadModelImagesTask<TModel> : LoadModelImagesTask<TModel, object> where TModel : class, IImageModel
    {
        public LoadModelImagesTask([NotNull] IResourceController resourceController, [NotNull] IEnumerable<TModel> iconModels, [NotNull] Func<TModel, IAsset> getIconAsset) : base(resourceController, iconModels, getIconAsset)
        {
        }
    }

}
