/*
 * Entitas entity contract for an int id component: read, check, add, replace and remove.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;

public interface IIdEntity : IEntity, IAERC
{
    IdComponent id { get; }
    bool hasId { get; }
    void AddId(int newValue);
    void ReplaceId(int newValue);
    void RemoveId();
}
