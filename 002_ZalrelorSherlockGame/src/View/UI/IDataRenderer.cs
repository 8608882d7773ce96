/*
 * Renderer contract for one model. GetData returns the covariant model type, while SetData accepts
 * any IModel or null; the context variant adds a nullable context of a contravariant type.
 */
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.View.Component.Data;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI
{
  public interface IDataRenderer<out TModel> : IOrderedUIComponent, IDisposableEntityBehaviour
    where TModel : class, IModel
  {
    TModel GetData();
    void SetData([CanBeNull] IModel data);
  }

  public interface IDataRenderer<out TModel, in TContext> : IDataRenderer<TModel>
    where TModel : class, IModel
    where TContext : class, IDataContext
  {
    void SetContext([CanBeNull] TContext dataContext);
  }
}
