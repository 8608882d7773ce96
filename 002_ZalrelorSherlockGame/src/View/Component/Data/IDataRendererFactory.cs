/*
 * Declares a disposable factory that builds a renderer for models from a prefab and a parent
 * transform. Both are passed as object, and the result is marked not null.
 */
using System;
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.View.UI;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Component.Data
{
  /// <summary>
  /// Фабрика рендереров.
  /// </summary>
  public interface IDataRendererFactory<out TModel> : IFactory, IDisposable where TModel : class, IModel
  {
    [NotNull]
    IDataRenderer<TModel> CreateRenderer([NotNull] object dataRendererPrefab, [NotNull] object parentTransform);
  }
}
