/*
 * Data context whose ApplyTrigger takes a non-null model, and the model type is contravariant.
 */
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.View.Component.Data;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI
{
  /// <summary>
  /// Контекст с триггером.
  /// </summary>
  public interface ITriggerContext<in TModel> : IDataContext
    where TModel : IModel
  {
    void ApplyTrigger([NotNull] TModel value);
  }
}
