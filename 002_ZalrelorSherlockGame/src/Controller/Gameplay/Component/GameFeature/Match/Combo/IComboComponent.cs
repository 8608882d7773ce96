using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.Combo
{
    /// <summary>
    /// Marks the components that make an element a combo (bomb, dynamite, rainbow, line).
    /// </summary>
    public interface IComboComponent : IComponent
    {
    }
}
