/*
 * State-context subtype of IGameStateLockedComponent that adds no fields of its own.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game
{
    [State]
    public class PassiveBoostersGameStateLockedComponent : IGameStateLockedComponent
    {
        public override string ToString() =>
            $"PassiveBoostersGameStateLocked";
    }
}
