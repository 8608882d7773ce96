/*
 * Declares the task that switches the player's character to the one with the given non-empty uid.
 */
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Character
{
    public interface ICharacterTaskFactory : IFactory
    {
        ITask<object> CreateChangePlayerCharacter([NotNull, NotEmpty] string characterUid);
    }
}
