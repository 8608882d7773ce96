/*
 * Binds the generic model resource loader to a model's icon. GetResource reads iconRes and
 * SetResource writes the resource the controller returns, so the base class fills and loads only
 * icons. Neither class overrides CreateModelDataLoader, so loading starts directly without a data
 * step. The one-parameter variant fixes TData to object for callers that need no extra data.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    public class LoadModelIconsTask<TModel, TData> : LoadModelsResourceTaskBase<TModel, TData, ISprite> where TModel : class, IIconModel where TData : class
    {
        public LoadModelIconsTask([NotNull] IResourceController resourceController, [NotNull] IEnumerable<TModel> models, [NotNull] Func<TModel, IAsset> getResourceAsset) : base(resourceController, models, getResourceAsset)
        {
        }

        protected override void DoManagedDispose()
        {
        }

        protected override void DoInterrupt()
        {
            
        }

        /// <summary>
        /// A null resource, or one without data, makes the base class resolve and load the icon; a
        /// resource that already has data leaves the model untouched.
        /// </summary>
        protected override IResource<ISprite> GetResource(TModel model)
        {
            return model.iconRes;
        }

        protected override void SetResource(TModel model, IResource<ISprite> resource)
        {
            model.iconRes = resource;
        }
    }
    
    public class LoadModelIconsTask<TModel> : LoadModelIconsTask<TModel, object> where TModel : class, IIconModel
    {
        public LoadModelIconsTask([NotNull] IResourceController resourceController, [NotNull] IEnumerable<TModel> iconModels, [NotNull] Func<TModel, IAsset> getIconAsset) : base(resourceController, iconModels, getIconAsset)
        {
        }
    }

}
