/*
 * Cached SQLite data holding a nullable, replaceable list of player param entries.
 */
using Zalrelor.Sherlock.Game.Model.LocalSave;
using JetBrains.Annotations;
using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Data
{
  public interface ISQLiteCachedData
  {
    [CanBeNull]
    IList<PlayerParamEntryData> userParams { get; set; }
  }
}
