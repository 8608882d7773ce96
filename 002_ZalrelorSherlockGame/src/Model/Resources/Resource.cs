/*
 * Pairs an asset description with the object loaded for it. RemoteModel<T> supplies the load
 * state, data and completion callbacks. This class adds the asset, which is required at
 * construction and dropped on disposal.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Remote;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
  public class Resource<TResourceType> : RemoteModel<TResourceType>, IResource<TResourceType>
      where TResourceType : class
  {
    private IAsset _asset;

    public IAsset asset => _asset;

    public Resource([NotNull] IAsset asset)
    {
      if (asset == null)
        throw new ArgumentNullException("asset");

      _asset = asset;
    }

    public override string ToString()
    {
      // Prints name=null after disposal, because the asset is cleared then.
      return "Resource<" + typeof(TResourceType).Name + ">{name=" + (_asset?.name ?? "null")
          + ", state=" + state
          + "}";
    }

    protected override void DoManagedDispose()
    {
      _asset = null;
      base.DoManagedDispose();
    }
  }
}
