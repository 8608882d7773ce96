using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Purchase
{
    /// <summary>
    /// Продукт покупки с изображением.
    /// </summary>
    public interface IImageProduct : IProduct, IStringRepresentable
    {
        /// <summary>
        /// Ресурс изображения.
        /// </summary>
        [CanBeNull]
        IResource<ISprite> imageRes { get; set; }
    }
}
