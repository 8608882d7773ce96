/*
 * Gives embedded scripts read access to the current location and player character, either of which
 * may be null.
 */
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Game.Model.Location;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.SceneSave
{
    public interface IEmbeddedScriptPrepareLocationApi : IEmbeddedScriptApi
    {
        [CanBeNull]
        ILocation currentLocation { get; }

        [CanBeNull]
        ICharacter playerCharacter { get; }
    }
}
