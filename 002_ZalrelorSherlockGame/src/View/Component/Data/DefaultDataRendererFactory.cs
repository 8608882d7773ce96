/*
 * Creates data renderers by passing a prefab and a parent transform to an object manager, which
 * instantiates the object and returns it as IDataRenderer<TModel>.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.View.UI;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Component.Data
{
    public class DefaultDataRendererFactory<TModel>
        : Factory, IDataRendererFactory<TModel>
        where TModel : class, IModel
    {
        private IObjectManager _objectManager;

        /// <summary>
        /// The manager is required up front because CreateRenderer depends on it.
        /// </summary>
        public DefaultDataRendererFactory([NotNull]IObjectManager objectManager)
        {
            if (objectManager == null)
            {
                throw new ArgumentNullException(nameof(objectManager));
            }

            this._objectManager = objectManager;
        }

        public IDataRenderer<TModel> CreateRenderer(object dataRendererPrefab, object parentTransform)
        {
            if (dataRendererPrefab == null)
            {
                throw new ArgumentNullException(nameof(dataRendererPrefab));
            }


            if (parentTransform == null)
            {
                throw new ArgumentNullException(nameof(parentTransform));
            }

            // Both arguments are typed as object, so only null is checked here; the manager does
            // the instantiation.
            return this._objectManager.InstantiateObject<IDataRenderer<TModel>>(dataRendererPrefab, parentTransform);
        }

        protected override void DoManagedDispose()
        {
            // After dispose the manager reference is gone, so CreateRenderer has no manager to
            // call.
            this._objectManager = null;
        }
    }
}
