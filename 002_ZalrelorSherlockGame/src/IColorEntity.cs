using Entitas;

/// <summary>
/// An entity of any context that holds Color; the accessors follow the Entitas component pattern.
/// </summary>
public interface IColorEntity : IEntity
{
    Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ColorComponent color { get; }
    bool hasColor { get; }
    void AddColor(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ElementColor newValue);
    void ReplaceColor(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ElementColor newValue);
    void RemoveColor();
}
