/*
 * Keeps a typed model on a UI component and passes its changes to subclasses through
 * OnDataChanged. SetData unhooks the previous model's PropertyChanged event, stores the new value
 * cast to TModel, runs a full refresh, and then hooks the new model if it is bindable. After that,
 * each property change is forwarded with its property name. Disposal unhooks the model and clears
 * it. The two-parameter class adds a data context that is set on its own and cleared after the
 * base disposal.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.Model;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI
{
    /// <summary>
    /// Rendered data without dataContext.
    /// </summary>
    public abstract class DataRenderer<TModel> : OrderedUIComponent, IDataRenderer<TModel>
        where TModel : class, IModel
    {
        /// <summary>
        /// Data.
        /// </summary>
        [CanBeNull]
        protected TModel _data;

        /// <summary>
        /// Called when data changed.
        /// </summary>
        /// <param name="propertyName">Changed property name. If changed entire model, property name is null.</param>
        protected abstract void OnDataChanged(string propertyName = null);

        public TModel GetData() => _data;

        public void SetData(IModel data)
        {
            // The old model is unhooked first, so it can no longer call into this renderer.
            // Passing the same model twice unhooks it and then hooks it again, so the handler
            // stays attached only once.
            var prevData = _data as IBindableModel;
            if (prevData != null)
                prevData.PropertyChanged -= OnModelPropertyChange;

            // A value that is not a TModel casts to null. The renderer then holds no data, but
            // OnDataChanged still runs.
            _data = data as TModel;
            // The full refresh, with a null property name, runs before the new model is hooked.
            // Subclasses therefore see the whole model before any per-property calls.
            OnDataChanged();

            var newData = _data as IBindableModel;
            if (newData != null)
                newData.PropertyChanged += OnModelPropertyChange;
        }

        public override string ToString()
        {
            var cl = typeof(TModel);

            return "DataRenderer<" + cl.Name + ">{name=" + this.name + "}";
        }

        /// <summary>
        /// Forwards the changed property name, so subclasses can refresh only the part that
        /// changed.
        /// </summary>
        private void OnModelPropertyChange(object sender, PropertyChangedEventArgs eventArgs)
        {
            OnDataChanged(eventArgs.PropertyName);
        }

        /// <summary>
        /// The model is unhooked before it is cleared. Otherwise the model would keep a reference
        /// to this disposed renderer.
        /// </summary>
        protected override void DoManagedDispose()
        {
            var data = _data as IBindableModel;
            if (data != null)
                data.PropertyChanged -= OnModelPropertyChange;

            _data = null;

            base.DoManagedDispose();
        }
    }

    public abstract class DataRenderer<TModel, TContext> : DataRenderer<TModel>, IDataRenderer<TModel, TContext>
        where TModel : class, IModel
        where TContext : class, IDataContext
    {
        /// <summary>
        /// DataContext.
        /// </summary>
        protected TContext _context;

        public TContext context { get { return _context; } }

        public void SetContext(TContext dataContext)
        {
            _context = dataContext;
        }

        public override string ToString()
        {
            var cl = typeof(TModel);
            var contextCl = typeof(TContext);

            return "DataRenderer<" + cl.Name + ", " + contextCl.Name + ">{name=" + this.name + "}";
        }

        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();
            // The context is cleared only after the base disposal has unhooked and cleared the
            // model.
            _context = null;
        }
    }
}
