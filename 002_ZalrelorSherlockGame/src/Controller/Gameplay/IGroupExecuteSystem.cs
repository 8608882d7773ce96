using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    /// <summary>
    /// A system that fetches its group in Initialize and handles each of its entities on every Execute.
    /// </summary>
    public interface IGroupExecuteSystem : IInitializeSystem, IExecuteSystem
    {
    }
}
