/*
 * Holds the saved state of a scene: its last save time, an optional location and chapter, and
 * per-entity save data keyed by entity name. The time, location and chapter can be replaced. The
 * dictionary has no setter and is never null, so entries are added, replaced or removed through
 * the dictionary itself.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.Model.SceneSave.SaveData;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.Model.SceneSave
{
  /// <summary>
  /// Сохранение состояния сцены.
  /// </summary>
  public interface ISceneSave : IModel
  {
    DateTime lastSaveTime { get; set; }

    [CanBeNull]
    ILocation location { get; set; }

    [CanBeNull]
    IChapter chapter { get; set; }

    /// <summary>
    /// Данные сохранения сущностей по имени.
    /// </summary>
    [NotNull]
    IDictionary<string, IEntrySaveData> dataByName { get; }
  }
}
