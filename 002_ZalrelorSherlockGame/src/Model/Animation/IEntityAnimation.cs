using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Model.Animation
{
    /// <summary>
    /// Describes the animation for an entity. Setting a variant requires a uid, because a null uid
    /// means the current animation.
    /// </summary>
    public interface IEntityAnimation : IModel
    {
        /// <summary>
        /// Анимация.
        /// null - текущая анимация.
        /// </summary>
        [CanBeNull]
        string uid { get; }

        /// <summary>
        /// Вариант анимации.
        /// UID должен быть обязательно указан.
        /// </summary>
        [CanBeNull]
        string variant { get; }

        /// <summary>
        /// A flag the shown code does not explain. Its meaning depends on the implementations.
        /// </summary>
        bool isConst { get; }
    }
}
