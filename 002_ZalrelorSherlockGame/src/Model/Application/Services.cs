/*
 * Gathers the five endpoint services (auth, info, shop, purchase and game) behind the IServices
 * getters. Each getter returns null until its setter has run, and a later call replaces the
 * earlier value without any check.
 */
using Zalrelor.Sherlock.Game.Service.EndPoint.Auth;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.Sherlock.Game.Service.EndPoint.Info;
using Zalrelor.Sherlock.Game.Service.EndPoint.Purchase;
using Zalrelor.Sherlock.Game.Service.EndPoint.Shop;

namespace Zalrelor.Sherlock.Game.Model.Application
{
    /// <summary>
    /// Services, filled one by one by the application model factory. The services come from the
    /// dependency container, which owns them, so disposing only drops the references.
    /// </summary>
    public class Services : Model, IServices
    {
        private IAuthService _auth;
        private IInfoService _info;
        private IShopService _shop;
        private IPurchaseService _purchase;
        private IGameService _game;

        public IAuthService auth => _auth;
        public IInfoService info => _info;
        public IShopService shop => _shop;
        public IPurchaseService purchase => _purchase;
        public IGameService game => _game;

        public void SetAuth(IAuthService value) => _auth = value;
        public void SetInfo(IInfoService value) => _info = value;
        /// <summary>
        /// The shop, purchase and game setters carry a Service suffix, while SetAuth and SetInfo do
        /// not.
        /// </summary>
        public void SetShopService(IShopService value) => _shop = value;
        public void SetPurchaseService(IPurchaseService value) => _purchase = value;
        public void SetGameService(IGameService value) => _game = value;

        /// <summary>
        /// Each service prints through its own ToString, or as null when unset. With nothing set,
        /// the result is Services{auth=null, info=null, shop=null, purchase=null, game=null}.
        /// </summary>
        public override string ToString()
            => "Services{auth=" + (_auth?.ToString() ?? "null") + ", info=" + (_info?.ToString() ?? "null")
               + ", shop=" + (_shop?.ToString() ?? "null") + ", purchase=" + (_purchase?.ToString() ?? "null")
               + ", game=" + (_game?.ToString() ?? "null") + "}";

        /// <summary>
        /// Clears all five references without calling anything on the services, so every getter
        /// returns null after disposal.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _auth = null;
            _info = null;
            _shop = null;
            _purchase = null;
            _game = null;
        }
    }
}
