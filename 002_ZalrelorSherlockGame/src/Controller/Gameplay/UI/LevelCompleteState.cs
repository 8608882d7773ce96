/*
 * Names four stages in declared order: None, GoalsCompleted, BonusActivation, Finished.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.UI
{
    public enum LevelCompleteState
    {
        None,
        GoalsCompleted,
        BonusActivation,
        Finished,
    }
}
