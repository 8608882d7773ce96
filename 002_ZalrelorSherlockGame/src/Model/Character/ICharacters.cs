using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Model.Character
{
    /// <summary>
    /// Персонажи.
    /// </summary>
    public interface ICharacters : IModel
    {
        /// <summary>
        /// Shortcuts for the two fixed characters, presumably looked up by the CharacterUid
        /// constants.
        /// </summary>
        ICharacter sherlock { get; }

        ICharacter swifty { get; }

        /// <summary>
        /// This is null when no character is marked as the player character.
        /// </summary>
        [CanBeNull]
        ICharacter playerCharacter { get; }

        /// <summary>
        /// Количество персонажей.
        /// </summary>
        int count { get; }

        /// <summary>
        /// Добавить персонажа.
        /// </summary>
        void AddCharacter([NotNull] ICharacter character);

        /// <summary>
        /// Получить персонажа по UID.
        /// </summary>
        [CanBeNull]
        ICharacter GetCharacter([NotNull] string uid);
    }
}
