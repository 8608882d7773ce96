/*
 * State-context subtype of IGameStateLockedComponent with no fields of its own.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game
{
    [State]
    public class PlayingGameStateLockedComponent : IGameStateLockedComponent
    {
        public override string ToString() =>
            $"PlayingGameStateLocked";
    }
}
