/*
 * Lists game-finish stages; None, the first member, equals zero.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public enum GameFinishState
    {
        None,

        PendingRequest,

        RequestComplete,

        Ready,

        PendingLeave
    }
}
