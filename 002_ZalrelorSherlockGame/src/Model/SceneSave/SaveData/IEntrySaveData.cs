
namespace Zalrelor.Sherlock.Game.Model.SceneSave.SaveData
{
  /// <summary>
  /// Данные сохранения сущности сцены.
  /// </summary>
  public interface IEntrySaveData
  {
    /// <summary>
    /// Проверить равенство состояния сохранения.
    /// </summary>
    bool IsEquivalent(IEntrySaveData data);
  }
}
