using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Model.Character
{
    /// <summary>
    /// Персонаж.
    /// </summary>
    public interface ICharacter : IModel
    {
        /// <summary>
        /// UID.
        /// </summary>
        string uid { get; }

        /// <summary>
        /// Название.
        /// </summary>
        string localizedName { get; set; }

        /// <summary>
        /// Игровой персонаж.
        /// </summary>
        bool isPlayerCharacter { get; set; }
    }
}
