/*
 * Declares a state behaviour driven by EndLevelPopupState, and a serializable field that exposes
 * it as IStateBehaviour<EndLevelPopupState>.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.State;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Level
{
    public class EndLevelPopupStateBehavior: StateBehaviour<EndLevelPopupState>
    {
    }

    [System.Serializable]
    public class EndLevelPopupStateBehaviorField : SerializableField<EndLevelPopupStateBehavior, IStateBehaviour<EndLevelPopupState>>
    {
    }
}
