/*
 * Declares a character emotion model that exposes only a non-null character UID.
 */
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Dialog
{
    public interface ICharacterEmotion : IModel
    {
        /// <summary>
        /// UID персонажа.
        /// </summary>
        [NotNull]
        string uid { get; }
    }
}
