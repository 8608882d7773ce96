/*
 * Loads one kind of resource for a set of models, optionally after a preliminary data task.
 * DoExecute asks the subclass for a data loader. If it returns one, the loader runs as a child and
 * OnModelDataLoaderCompleted passes its data to OnModelDataLoaderLoaded before calling
 * LoadResources; otherwise LoadResources runs at once. LoadResources uses the subclass's
 * GetResource and SetResource to find each model's resource and attaches a controller resource
 * where the model has none. It then queues loads for assets the controller has not loaded yet in
 * one TaskSequence.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    public abstract class LoadModelsResourceTaskBase<TModel, TData, TResourceType> : ResourceTask where TModel : class, IModel where TData : class where TResourceType : class
    {
        /// <summary>
        /// Enumerated only when LoadResources runs, so a lazy sequence reflects its contents at
        /// that moment, not at construction.
        /// </summary>
        private IEnumerable<TModel> _models;
        private Func<TModel, IAsset> _getResourceAsset;
        private IResourceController _resourceController;

        protected abstract IResource<TResourceType> GetResource(TModel model);
        protected abstract void SetResource(TModel model, IResource<TResourceType> resource);

        public LoadModelsResourceTaskBase([NotNull] IResourceController resourceController, [NotNull] IEnumerable<TModel> models, [NotNull] Func<TModel, IAsset> getResourceAsset)
        {
            if(resourceController == null)
            {
                throw new ArgumentNullException(nameof(resourceController));
            }
            if(models == null)
            {
                throw new ArgumentNullException(nameof(models));
            }
            if (getResourceAsset == null)
            {
                throw new ArgumentNullException(nameof(getResourceAsset));
            }

            _models = models;
            _getResourceAsset = getResourceAsset;
            _resourceController = resourceController;
        }

        /// <summary>
        /// Returning null, the default, skips the data step and loads resources straight away.
        /// </summary>
        [CanBeNull]
        protected virtual ITask<TData> CreateModelDataLoader()
        {
            return null;
        }

        protected virtual void OnModelDataLoaderLoaded(TData data)
        {
        }

        #region ResourceTask inheritance

        protected override void DoExecute()
        {
            var agregator = this.CreateModelDataLoader();

            if (agregator != null)
            {
                ExecuteChildTask(agregator, OnModelDataLoaderCompleted);
            }
            else
            {
                this.LoadResources();
            }
        }

        protected override void WillDispose()
        {
            base.WillDispose();

            this._models = null;
            this._getResourceAsset = null;
            this._resourceController = null;
        }

        #endregion
    
        #region Private methods
        private void OnModelDataLoaderCompleted(ITaskResult<ITask<TData>, TData> r)
        {
            if(this.isWorkingPhase)
            {
                // A failed data task ends this task through CompleteByChild and no resources are
                // loaded. On success the data is handed over before loading, and an exception from
                // LoadResources becomes a failure with the invalidLogic code.
                if (r.error == null)
                {
                    this.OnModelDataLoaderLoaded(r.data);
                    try
                    {
                        this.LoadResources();
                    }
                    catch (Exception ex)
                    {
                        this.FailWithException(CommonErrorCode.invalidLogic, $"{nameof(LoadModelsResourceTaskBase<TModel, TData, TResourceType>)}.{nameof(this.LoadResources)}()", Lang.resourceErrorLoadFailedMsg, ex);
                    }
                }
                else
                {
                    this.CompleteByChild(r);
                }
            }
        }
        private void LoadResources()
        {
            if (this.isWorkingPhase)
            {
                var models = _models;
                var getResourceAsset = _getResourceAsset;
                var resourceController = _resourceController;

                var iconLoadSequence = new TaskSequence();

                foreach (var model in models)
                {
                    if(model == null)
                    {
                        continue;
                    }

                    var resource = this.GetResource(model);
                    // Only models without loaded data are handled. An existing asset is reused;
                    // when there is none, the asset comes from the callback and the controller's
                    // resource for it is stored on the model. A load is queued only if the
                    // controller reports the asset as not loaded.
                    if(resource?.data == null) // Иконка ещё не подгружена
                    {
                        IAsset asset = resource?.asset;

                        if (asset == null)
                        {
                            asset = getResourceAsset(model);
                            this.SetResource(model, resourceController.GetResource<TResourceType>(asset));
                        }

                        if (!resourceController.IsResourceLoaded<TResourceType>(asset))
                        {
                            iconLoadSequence.Add(resourceController.CreateLoadResource<TResourceType>(asset), 1.0f);
                        }
                    }
                }

                // Example with three models: one already holds data, one has an asset the
                // controller already loaded, and one gets a new asset that is not loaded. Only the
                // last adds a task, so size is 1 and the sequence runs as a child. With size 0 the
                // task succeeds immediately.
                if(iconLoadSequence.size > 0)
                {
                    this.ExecuteChildTaskAndComplete(iconLoadSequence);
                }
                else
                {
                    this.Succeed();
                }
            }

        }

        #endregion
    }
}
