/*
 * Marks any type that exposes a non-null LevelData. Unlike the surrounding models, it does not
 * extend IModel.
 */
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model
{
    /// <summary>
    /// Контейнер LevelData.
    /// </summary>
    public interface ILevelDataContainer
    {
        [NotNull]
        LevelData levelData { get; }
    }
}
