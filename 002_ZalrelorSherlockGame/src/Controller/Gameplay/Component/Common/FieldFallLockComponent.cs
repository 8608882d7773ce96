/*
 * Game-context marker with no data. It implements IFieldFallLock, which ConveyorActiveComponent
 * also implements.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common
{
    [GameAttribute]
    public class FieldFallLockComponent : IFieldFallLock
    {
        public override string ToString()
        {
            return "FieldFallLock";
        }
    }
}
