using Zalrelor.Sherlock.Game.Service.EndPoint.Auth;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.Sherlock.Game.Service.EndPoint.Info;
using Zalrelor.Sherlock.Game.Service.EndPoint.Purchase;
using Zalrelor.Sherlock.Game.Service.EndPoint.Shop;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Application
{
    /// <summary>
    /// Сервис.
    /// </summary>
    public interface IServices : IModel
    {
        /// <summary>
        /// Авторизация.
        /// </summary>
        IAuthService auth { get; }

        /// <summary>
        /// Информация об игроке.
        /// </summary>
        IInfoService info { get; }

        /// <summary>
        /// Магазин.
        /// </summary>
        IShopService shop { get; }

        /// <summary>
        /// Покупки.
        /// </summary>
        IPurchaseService purchase { get; }

        /// <summary>
        /// Игра.
        /// </summary>
        IGameService game { get; }
    }
}
