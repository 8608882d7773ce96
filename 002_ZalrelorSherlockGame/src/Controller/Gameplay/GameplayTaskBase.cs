/*
 * Base classes that give gameplay tasks the gameplay error domain and log section. The non-generic
 * form fixes the result type to object.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public abstract class GameplayTaskBase<TResultData> : TaskBase<TResultData>
    {
        protected override string errorDomain => GameplayErrorCode.domain;

        protected override LogSection defaultLogSection => LogSection.Gameplay;
    }

    public abstract class GameplayTaskBase : GameplayTaskBase<object>
    {
    }
}
