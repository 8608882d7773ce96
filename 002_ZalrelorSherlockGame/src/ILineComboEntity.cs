using Entitas;

/// <summary>
/// An entity of any context that holds LineCombo; the accessors follow the Entitas component pattern.
/// </summary>
public interface ILineComboEntity : IEntity
{
    Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.LineComboComponent lineCombo { get; }
    bool hasLineCombo { get; }
    void AddLineCombo(Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Axis2D newEffectAxis);
    void ReplaceLineCombo(Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Axis2D newEffectAxis);
    void RemoveLineCombo();
}
