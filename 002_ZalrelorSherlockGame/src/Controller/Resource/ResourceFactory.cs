/*
 * Creates the resource objects that ResourceController caches; each call wraps the given asset in
 * a new Resource of the requested type, and the factory keeps no state of its own.
 */
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Resources;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    /// <summary>
    /// Фабрика для создания ресурсов.
    /// </summary>
    public class ResourceFactory : Factory, IResourceFactory
    {
        #region ICreateResource

        /// <summary>
        /// <inheritdoc cref="IResourceFactory.CreateResource{TResourceType}(IAsset)"/>
        /// </summary>
        public IResource<TResourceType> CreateResource<TResourceType>(IAsset asset)
            where TResourceType : class
        {
            return new Model.Resources.Resource<TResourceType>(asset);
        }

        #endregion
        
        /// <summary>
        /// Освобождает управляемые ресурсы.
        /// </summary>
        protected override void DoManagedDispose()
        {
        }
    }
}
