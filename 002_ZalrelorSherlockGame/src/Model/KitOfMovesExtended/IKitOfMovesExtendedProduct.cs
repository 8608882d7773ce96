using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Resources;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.KitOfMovesExtended
{
    /// <summary>
    /// Набор продуктов покупки дополнительных ходов.
    /// </summary>
    public interface IKitOfMovesExtendedProduct : IIconProduct, IDescProduct, IImageProduct
    {
        /// <summary>
        /// Количество ходов.
        /// </summary>
        int numMoves { get; }

        /// <summary>
        /// Типы бустеров.
        /// </summary>
        BoosterType[] listBoosterTypes { get; }

        /// <summary>
        /// Типы комбо-бонусов.
        /// </summary>
        ComboType[] listBonusTypes { get; }
        
        /// <summary>
        /// Список ресурсов иконок.
        /// </summary>
        IModelList<IResource<ISprite>> icons { get; set; }
    }
}
