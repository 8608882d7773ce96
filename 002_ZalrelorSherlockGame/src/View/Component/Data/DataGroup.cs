/*
 * Keeps one renderer object per model of a data provider list and reuses renderers between
 * updates. UpdateDataView runs on Start, when a provider is set, and when an IModelList provider
 * raises PropertyChanged with a null property name. Renderers of models still present are kept.
 * New models get renderers freed from removed models, taken from the inactive pool, or newly made
 * by the factory, and leftovers are parked inactive in the pool. Spare collections trade places
 * with the live ones on each update to avoid allocating, and dispose unsubscribes and disposes
 * every renderer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.View.UI;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Component.Data
{
    public class DataGroup<TModel>
        : Zalrelor.Sherlock.Game.View.UI.UIComponent
        , IDataGroup<TModel>
        where TModel : class, IModel
    {
        protected IDataRendererFactory<TModel> _dataRendererFactory;

        /// <summary>
        /// Prefab for renderers; it must carry an IDataRenderer&lt;TModel&gt; component, or
        /// UpdateDataView does nothing.
        /// </summary>
        [SerializeField]
        private GameObject _dataRenderer;

        /// <summary>
        /// Active renderers keyed by model, so each model can hold only one renderer.
        /// </summary>
        private Dictionary<TModel, IDataRenderer<TModel>> _modelToRenderer;

        /// <summary>
        /// Inactive renderers with cleared data, reused before new ones are created.
        /// </summary>
        private List<IDataRenderer<TModel>> _unusedRenderers;

        /// <summary>
        /// Spare collections reused by UpdateDataView and GetRenderers; the dictionary trades
        /// places with _modelToRenderer on each update.
        /// </summary>
        private Dictionary<TModel, IDataRenderer<TModel>> _cachedDictionary;
        private List<IDataRenderer<TModel>> _cachedList;

        private IReadOnlyList<TModel> _dataProvider;

        public DataGroup()
        {
            this._modelToRenderer = new Dictionary<TModel, IDataRenderer<TModel>>();
            this._unusedRenderers = new List<IDataRenderer<TModel>>();
            this._cachedList = new List<IDataRenderer<TModel>>();
            this._cachedDictionary = new Dictionary<TModel, IDataRenderer<TModel>>();
        }

        /// <summary>
        /// Counts active renderers only, and returns 0 after dispose.
        /// </summary>
        public int count => this._modelToRenderer?.Count ?? 0;

        public IReadOnlyList<TModel> dataProvider => this._dataProvider;

        public void Start()
        {
            this.UpdateDataView();
        }

        public void SetDataRendererFactory(IDataRendererFactory<TModel> dataRendererFactory)
        {
            this._dataRendererFactory = dataRendererFactory;
        }

        public void SetDataProvider(IReadOnlyList<TModel> value)
        {
            // The old list is unsubscribed before the swap so its changes no longer rebuild this
            // group.
            if (this._dataProvider is IModelList<TModel> oldListProvider)
            {
                oldListProvider.PropertyChanged -= this.OnDataProviderPropertyChanged;
            }

            this._dataProvider = value;

            this.UpdateDataView();

            // Subscribing after the rebuild means the new list's events only trigger later
            // updates.
            if (value is IModelList<TModel> listProvider)
            {
                listProvider.PropertyChanged += this.OnDataProviderPropertyChanged;
            }
        }

        public IDataRenderer<TModel> GetRenderer(TModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            if (this._modelToRenderer != null && this._modelToRenderer.TryGetValue(model, out var result))
            {
                return result;
            }

            // Null for models without a renderer, such as models not in the provider, or any model
            // after dispose.
            return null;
        }

        public IDataRenderer<TModel> GetRenderer(int modelIndex)
        {
            if (this._dataProvider == null)
            {
                throw new InvalidOperationException("Data provider is not set (or was reset)");
            }

            var count = this._dataProvider.Count;
            if (modelIndex < 0 || modelIndex >= count)
            {
                throw new ArgumentOutOfRangeException(nameof(modelIndex), modelIndex,
                    "modelIndex is out of range of provided model list");
            }

            var model = this._dataProvider[modelIndex];

            // May be null when the model at that index is null or renderers were never built, for
            // example when the prefab lacks the renderer component.
            return this.GetRenderer(model);
        }

        public GameObject dataRenderer
        {
            get => this._dataRenderer;
            set => this._dataRenderer = value;
        }

        public override string ToString()
        {
            var modelType = typeof(TModel);
            return $"DataGroup<{modelType.Name}>{{name={this.name}}}";
        }

        protected virtual void SetupRenderer(IDataRenderer<TModel> rnd)
        {
        }

        /// <summary>
        /// Returns the shared _cachedList, active renderers first and then pooled ones; the next
        /// UpdateDataView or GetRenderers call clears and refills it, so callers should not keep
        /// it.
        /// </summary>
        protected IList<IDataRenderer<TModel>> GetRenderers()
        {
            var result = this._cachedList;
            result.Clear();
            result.AddRange(this._modelToRenderer.Values);
            result.AddRange(this._unusedRenderers);

            return result;
        }

        protected override void DoManagedDispose()
        {
            // Unsubscribes first, then disposes every active and pooled renderer before dropping
            // all references.
            if (this._dataProvider is IModelList<TModel> listProvider)
            {
                listProvider.PropertyChanged -= this.OnDataProviderPropertyChanged;
            }

            this._dataProvider = null;
            this._dataRenderer = null;
            this._dataRendererFactory = null;
            if (this._modelToRenderer != null)
            {
                foreach (var rnd in this._modelToRenderer.Values)
                {
                    rnd.Dispose();
                }
            }

            if (this._unusedRenderers != null)
            {
                for (int i = 0, len = this._unusedRenderers.Count; i < len; i++)
                {
                    this._unusedRenderers[i].Dispose();
                }
            }

            this._modelToRenderer?.Clear();
            this._modelToRenderer = null;
            this._unusedRenderers?.Clear();
            this._unusedRenderers = null;
            this._cachedDictionary = null;
            this._cachedList = null;
        }

        private void UpdateDataView()
        {
            // Without a factory a default one is created here, so the factory check below always
            // passes.
            if (this._dataRendererFactory == null)
            {
                var objectManager = new UnityObjectManager();
                this._dataRendererFactory = new DefaultDataRendererFactory<TModel>(objectManager);
            }

            if (this._dataRendererFactory != null && this._dataRenderer != null
                                                 && this._dataRenderer.GetComponent<IDataRenderer<TModel>>() != null)
            {
                // Example: 2 active renderers, 1 pooled and 5 models give totalRenderers 3, so two
                // new renderers are allocated.
                var modelCount = this._dataProvider?.Count ?? 0;
                var totalFreeRenderers = this._unusedRenderers.Count;
                var totalRenderers = this._modelToRenderer.Count + totalFreeRenderers;

                var freeRenderers = this._cachedList;
                freeRenderers.Clear();
                for (var i = totalRenderers; i < modelCount; ++i)
                {
                    freeRenderers.Add(this.AllocateRenderer());
                }

                var newModels = new TModel[modelCount];
                var newModelToRenderer = this._cachedDictionary;
                newModelToRenderer.Clear();
                // First pass: models that already had a renderer keep it, get their new index and
                // fresh data, and move to the new dictionary. Null entries are skipped and all
                // other models are marked as new.
                for (int i = 0; i < modelCount; i++)
                {
                    var model = this._dataProvider?[i];

                    if (model == null) continue;

                    if (this._modelToRenderer.TryGetValue(model, out var rnd))
                    {
                        rnd.orderIndex = i;
                        this._modelToRenderer.Remove(model);
                        newModelToRenderer.Add(model, rnd);
                        rnd.SetData(model);
                    }
                    else
                    {
                        newModels[i] = model;
                    }
                }

                // Renderers whose models left the list join the free list after any newly created
                // ones.
                freeRenderers.AddRange(this._modelToRenderer.Values);

                var freeRendererCount = freeRenderers.Count;
                for (int i = 0; i < modelCount; i++)
                {
                    var model = newModels[i];
                    if (model == null) continue;

                    IDataRenderer<TModel> resRenderer;
                    // Free renderers are taken from the end of the list, and pooled ones are
                    // reactivated only when none remain. The allocation above leaves enough free
                    // and pooled renderers for every new model.
                    if (freeRendererCount > 0)
                    {
                        freeRendererCount--;
                        resRenderer = freeRenderers[freeRendererCount];
                        freeRenderers.RemoveAt(freeRendererCount);
                    }
                    else
                    {
                        totalFreeRenderers--;
                        resRenderer = this._unusedRenderers[totalFreeRenderers];
                        this._unusedRenderers.RemoveAt(totalFreeRenderers);
                        resRenderer.SetActive(true);
                    }

                    resRenderer.orderIndex = i;
                    resRenderer.SetData(model);
                    // A model listed twice in the provider reaches this Add a second time, which
                    // throws.
                    newModelToRenderer.Add(model, resRenderer);
                }

                // Used renderers were removed from the end, so the first freeRendererCount entries
                // are exactly what is left; they are cleared, hidden and pooled.
                for (int i = 0; i < freeRendererCount; i++)
                {
                    var rnd = freeRenderers[i];
                    rnd.SetData(null);
                    rnd.SetActive(false);
                }

                this._unusedRenderers.AddRange(freeRenderers);

                // The old dictionary, still holding entries of removed models, becomes the spare
                // and is cleared at the start of the next update.
                this._cachedList = freeRenderers;
                this._cachedDictionary = this._modelToRenderer;
                this._modelToRenderer = newModelToRenderer;
            }
        }

        private void OnDataProviderPropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            // Only a null property name, taken as a whole-list change, triggers a rebuild; changes
            // to named properties are ignored.
            if (eventArgs.PropertyName == null)
            {
                this.UpdateDataView();
            }
        }

        /// <summary>
        /// Allocate (create if not exists) new or reused renderer.
        /// </summary>
        private IDataRenderer<TModel> AllocateRenderer()
        {
            // Instances are parented to this object's transform, and SetupRenderer lets subclasses
            // prepare each new renderer.
            var renderer = this._dataRendererFactory.CreateRenderer(this._dataRenderer, this.gameObject.transform);
            this.SetupRenderer(renderer);

            return renderer;
        }
    }
}
