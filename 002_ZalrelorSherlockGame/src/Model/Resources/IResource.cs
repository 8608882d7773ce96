/*
 * A remote model of a class-typed resource, covariant in that type, that also exposes its asset.
 */
using Zalrelor.Sherlock.Game.Model.Remote;
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
  public interface IResource<out TResourceType> : IRemoteModel<TResourceType>
    where TResourceType : class
  {
    IAsset asset { get; }
  }
}
