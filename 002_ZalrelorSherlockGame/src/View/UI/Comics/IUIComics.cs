/*
 * Generic comics view holding a nullable page of the given page type.
 */
using Zalrelor.Sherlock.Game.Model.Comics;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Comics
{
  public interface IUIComics<TComicsPage> where TComicsPage : class, IComicsPage
  {
    [CanBeNull]
    TComicsPage source { get; set; }
  }
}
