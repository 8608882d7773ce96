/*
 * Icon asset for a combo bonus, selected by the same ComboType used in
 * IKitOfMovesExtendedProduct.listBonusTypes.
 */
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
    public interface IComboIconAsset : IAsset
    {
        /// <summary>
        /// Тип комбо-бонуса.
        /// </summary>
        ComboType comboType { get; }
    }
}
