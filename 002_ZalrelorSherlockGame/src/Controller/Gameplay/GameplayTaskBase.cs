using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public abstract class GameplayTaskBase<TResultData> : TaskBase<TResultData>
    {
        protected override string errorDomain => GameplayErrorCode.domain;
    }

    public abstract class GameplayTaskBase : GameTaskBase<object>
    {
    }
}
