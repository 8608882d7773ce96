using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
  /// <summary>
  /// Returns null when there are no pages, so callers check before running the task.
  /// </summary>
  public interface IImageLoaderFactory : IFactory
  {
    // Загрузка картинок из страниц комиксов
    [CanBeNull]
    ITask<object> CreateOriginComicsPageImagesLoader([CanBeNull] IEnumerable<IComicsPage> pages);

    // Загрузка картинок из страниц комиксов с ключевыми кадрами
    [CanBeNull]
    ITask<object> CreateKeyPointComicsPageImagesLoader([CanBeNull] IEnumerable<IComicsPage> pages);
  }
}
