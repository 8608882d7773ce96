using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common
{
    /// <summary>
    /// Marks components whose presence means the field is still changing, so the field is not idle.
    /// </summary>
    public interface IAffectFieldComponent : IComponent
    {
    }
}
