/*
 * Declares how character models are created, either from uid and name strings or from
 * CharacterData, and how an ICharacters collection is made.
 */
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Character
{
    public interface ICharacterFactory : IFactory
    {
        [NotNull]
        ICharacter CreateCharacter([NotNull, NotEmpty] string uid, [NotNull, NotEmpty] string localizedName);
        [NotNull]
        ICharacter CreateCharacter([NotNull]CharacterData data);

        [NotNull]
        ICharacters CreateCharacters();
    }
}
