using System;
using System.Collections.Generic;
using System.Linq;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
  /// <summary>
  /// Builds loaders of comics page pictures; a page takes season and chapter from its comics.
  /// </summary>
  public class ImageLoaderFactory : FactoryByDependencyInjection, IImageLoaderFactory
  {
    public ImageLoaderFactory([NotNull] IDependencyInjection dependencyInjection) : base(dependencyInjection)
    {
    }

    /// <summary>
    /// Origin pages are numbered from 1 in the order of the comics.
    /// </summary>
    public ITask<object> CreateOriginComicsPageImagesLoader(IEnumerable<IComicsPage> pages)
    {
      if (pages == null || !pages.Any()) return null;

      return new LoadModelImagesTask<IComicsPage>(Resolve<IResourceController>(), pages,
        page => Asset.OriginComicsPageImage(page.parent.season, page.parent.chapter,
          (ushort)(Array.IndexOf(page.parent.pages, page) + 1)));
    }

    public ITask<object> CreateKeyPointComicsPageImagesLoader(IEnumerable<IComicsPage> pages)
    {
      if (pages == null || !pages.Any()) return null;

      return new LoadModelImagesTask<IComicsPage>(Resolve<IResourceController>(), pages,
        page => Asset.KeyPointComicsPageImage(page.parent.season, page.parent.chapter,
          ((IKeyPointComicsPage)page).num));
    }

    protected override void DoManagedDispose()
    {
    }
  }
}
