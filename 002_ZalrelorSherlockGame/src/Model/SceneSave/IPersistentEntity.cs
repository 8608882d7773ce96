using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.SceneSave.SaveData;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.SceneSave
{
  /// <summary>
  /// Поведение, сохраняющее данные сущности.
  /// </summary>
  public interface IPersistentEntity : IEntityBehaviour, IBehaviour, IStringRepresentable
  {
    /// <summary>
    /// Сущность устанавливается как <see cref="isChanged">изменённая</see>,
    /// если её состояние отличается от сохранённого.
    /// </summary>
    bool isChanged { get; }

    /// <summary>
    /// Сбросить состояние <see cref="isChanged"/> в <c>false</c>.
    /// </summary>
    void ResetChanged();

    /// <summary>
    /// Возвращает данные сохранения.
    /// </summary>
    [NotNull]
    IEntrySaveData ToSaveData();

    /// <summary>
    /// Применить данные сохранения в текущей сущности.
    /// </summary>
    void FromSaveData([NotNull] IEntrySaveData data);
  }
}
