using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Model.Bank;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.KitOfMovesExtended;
using Zalrelor.Sherlock.Game.Model.Player.Lives;
using Zalrelor.Sherlock.Game.Model.Product;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.SpeedUpActionTimer;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Product
{
    /// <summary>
    /// Builds purchasable product models from a purchase item plus product-specific values.
    /// </summary>
    public interface IProductFactory : IFactory
    {
       /// <summary>
       /// Creates a coin pack with the given coin amount; the badge defaults to none.
       /// </summary>
       [NotNull]
       ICoinPackProduct CreateCoinPack(
            [NotNull] IPurchaseItem item,
            uint amountCoins,
            ProductBadge badge = ProductBadge.None);

        /// <summary>
        /// Создать продукт "Безлимитные жизни".
        /// </summary>
        /// <param name="item">Описание покупного товара.</param>
        /// <param name="timeSeconds">ВРЕМЯ, на которое выдаются безлимитные жизни.</param>
        [NotNull]
        IUnlimitedLivesProduct CreateUnlimitedLives(
            [NotNull] IPurchaseItem item,
            uint timeSeconds);

        /// <summary>
        /// Создать продукт "Восстановить жизни".
        /// </summary>
        /// <param name="item">Описание покупного товара.</param>
        [NotNull]
        IRestoreLivesProduct CreateRestoreLives([NotNull] IPurchaseItem item);

        /// <summary>
        /// Создать продукт "Бустер".
        /// </summary>
        /// <param name="item">Описание покупного товара.</param>
        /// <param name="type">Тип любстера.</param>
        /// <param name="count">Количество.</param>
        /// <param name="availabilityLevel">Уровень доступности.</param>
        /// <param name="localizedDesс">Описание в виде локализованной строки.</param>
        [NotNull]
        IBoosterProduct CreateBooster(
            [NotNull] IPurchaseItem item,
            BoosterType type,
            int count,
            int availabilityLevel,
            [NotEmpty, NotNull] string localizedDesс);

        /// <summary>
        /// Builds a booster product from a data record instead of separate values.
        /// </summary>
        [NotNull]
        IBoosterProduct CreateBooster(
            [NotNull] IPurchaseItem item,
            [NotNull] BoosterData data,
            int count);

        /// <summary>
        /// Создать продукты "Набор ходов (продление )".
        /// </summary>
        /// <param name="item">Описание покупного товара.</param>
        /// <param name="listBoosterTypes">Типы любстеров.</param>
        /// <param name="listBonusTypes">Типы бонусов.</param>
        /// <param name="numMoves">Количество.</param>
        /// <param name="localizedDesc">Описание в виде локализованной строки.</param>
        [NotNull]
        IKitOfMovesExtendedProduct CreateKitOfMovesExtended(
            [NotNull] IPurchaseItem item,
            BoosterType[] listBoosterTypes,
            ComboType[] listBonusTypes, 
            [NotEmpty, NotNull] string localizedDesc,
            int numMoves);

        /// <summary>
        /// Создать продукты "Ускорить таймер действия".
        /// </summary>
        /// <param name="item">Описание покупного товара.</param>
        /// <param name="action">Ссылка на тактическое действие.</param>
        [NotNull]
        ISpeedUpActionTimerProduct CreateSpeedUpActionTimerProduct(
            [NotNull] IPurchaseItem item,
            [NotNull] IMissionAction action);

        /// <summary>
        /// Turns raw purchase item data into a purchase item model.
        /// </summary>
        [NotNull]
        IPurchaseItem CreatePurchaseItem([NotNull] PurchaseItemData data);
    }
}
