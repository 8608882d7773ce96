/*
 * Creates a typed resource object for an asset, the kind IResourceTaskFactory.CreateLoadResource
 * takes.
 */
using Zalrelor.Sherlock.Game.Model.Resources;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    public interface IResourceFactory : IFactory
    {
        IResource<TResourceType> CreateResource<TResourceType>([NotNull] IAsset asset) where TResourceType : class;
    }
}
