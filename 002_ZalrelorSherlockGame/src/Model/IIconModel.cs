using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model
{
    /// <summary>
    /// Модель с возможностью задать иконку.
    /// </summary>
    public interface IIconModel : IModel
    {
        /// <summary>
        /// This may be null until a resource is assigned.
        /// </summary>
        [CanBeNull]
        IResource<Component.Manager.ISprite> iconRes { get; set; }
    }
}
