/*
 * Describes a saved game: scene save data as a string, when it was saved, and investigation data.
 */
using System;
using Zalrelor.Sherlock.Game.Model.Data;

namespace Zalrelor.Sherlock.Game.Model.Investigation
{
    public interface ISavedGameData
    {
        string sceneSaveData { get; }
        DateTime sceneSaveDate { get; }
        CurrentInvestigationData investigation { get; }
    }
}
