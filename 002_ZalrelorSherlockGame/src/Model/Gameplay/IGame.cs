/*
 * Declares a game model that exposes only a numeric game id and a string form.
 */
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Model.Gameplay
{
    /// <summary>
    /// Игра.
    /// </summary>
    public interface IGame : IModel, IStringRepresentable
    {
        int gameId { get; }
    }
}
