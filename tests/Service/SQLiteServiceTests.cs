/*
 * Runs the local game service on a fresh SQLite file to check that a first Auth creates a player,
 * a purchase spends coins, and a restart keeps both. Each test instance gets its own temp folder,
 * and Dispose deletes it. Game resolves the controllers and services from a dependency container,
 * then sets up options, time and SQLite and connects. Only after that does it serve Auth and
 * Purchase calls. Each call answers through a callback, which Wait blocks on.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Sherlock.Tests.Gameplay;
using Xunit;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Controller.Time;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Response.Auth;
using Zalrelor.Sherlock.Game.Model.Response.Shop;
using Zalrelor.Sherlock.Game.Service;
using Zalrelor.Sherlock.Game.Service.EndPoint.Auth;
using Zalrelor.Sherlock.Game.Service.EndPoint.Shop;
using Zalrelor.Sherlock.Game.Service.SQLite.Data.Generated;
using Zalrelor.UnityCoreLib.Core.Result;

namespace Sherlock.Tests.Service
{
    /// <summary>
    /// The local game service on a fresh database file in a temp folder, wired as the game wires it.
    /// </summary>
    public class SQLiteServiceTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own folder.
        /// </summary>
        private readonly string _dir = Directory.CreateTempSubdirectory("sherlock-sqlite-").FullName;

        [Fact]
        public void FirstAuthCreatesPlayerWhoseCoinsAreKeptAndSpentOnBooster()
        {
            // The generated options text is localized.
            LocalizationManager.SetLocalizationManager(new LocalizationManager());
            // Read before any Game exists, as the cash a new player is expected to start with.
            var startCash = SQLiteOptionsGeneratedData.data.startCash;
            var game = new Game(_dir);

            var first = game.Auth();
            Assert.True(first.isNewUser);
            Assert.Equal(startCash, first.player.cash);

            // Three bombs cost 900 of the 1000 coins.
            var bought = game.Purchase("sherlock.booster.bombs");
            Assert.Null(bought.error);
            // The withdraw is the price taken for the three bombs.
            Assert.Equal(900, bought.data.withdraw);

            // The 100 coins left can't pay for them again.
            var refused = game.Purchase("sherlock.booster.bombs");
            // The refusal comes as a domain error whose code is 4.
            Assert.Equal(ServiceErrorCode.domain, refused.error.domain);
            Assert.Equal(4, refused.error.code);

            // A new start on the same file finds the player, the coins left and the bombs.
            var again = new Game(_dir).Auth();
            Assert.False(again.isNewUser);
            // With the 1000 starting coins, 1000 − 900 leaves 100.
            Assert.Equal(startCash - 900, again.player.cash);
            // Inventory item ids hold the booster type as an int.
            var bombs = again.inventory.Single(i => i.itemId == (int) BoosterType.Bombs);
            Assert.Equal(InventoryItemType.Booster, bombs.type);
            Assert.Equal(3, bombs.count);
        }

        public void Dispose() => Directory.Delete(_dir, true);

        /// <summary>
        /// The controllers and services that the service needs, set up as ApplicationController
        /// does, with the database under the given folder.
        /// </summary>
        private sealed class Game
        {
            private readonly DependencyInjectionComponent _di = new DependencyInjectionComponent();

            public Game(string persistentDataPath)
            {
                var timeManager = new TimeManager(new Zalrelor.Sherlock.Game.Component.Manager.Time.TimeProvider());
                // The time manager is bound into the main container before SetupDependencies runs,
                // and later setups use the same instance.
                _di.SetupContainers(new DependencyContainer());
                _di.main.BindTo<ITimeManager>(timeManager);
                _di.SetupDependencies();
                var c = _di.main;

                var options = c.Resolve<IOptionsController>();
                options.Setup(c.Resolve<IOptionsFactory>());
                // Options are set from the generated data before SQLite is set up and connected.
                options.SetOptions(SQLiteOptionsGeneratedData.data);
                c.Resolve<ITimeController>().Setup(timeManager, new TimeFactory(timeManager));

                // The application manager answers get_persistentDataPath with the given folder,
                // which places the database file there.
                var application = Stand<IApplicationManager>.New(("get_persistentDataPath", persistentDataPath));
                var sqlite = c.Resolve<ISQLiteController>();
                sqlite.Setup(application, c.Resolve<ISQLiteFactory>(), c.Resolve<ISQLiteTaskFactory>(),
                    c.Resolve<ICommonTaskFactory>());
                // Auth and Purchase need this connection; a failed connect fails the test here.
                var connected = Wait<IResult>(done => sqlite.Connect(r => done(r)));
                Assert.Null(connected.error);
            }

            public AuthResponseData Auth()
            {
                var result = Wait<IResult<AuthResponseData>>(done => _di.main.Resolve<IAuthService>().Auth(r => done(r)));
                Assert.Null(result.error);
                return result.data;
            }

            /// <summary>
            /// Unlike Auth, the raw result is returned so that a refusal's error can be asserted.
            /// </summary>
            public IResult<PurchaseProductResponseData> Purchase(string productUid)
                => Wait<IResult<PurchaseProductResponseData>>(done =>
                    _di.main.Resolve<IShopService>().PurchaseProduct(productUid, r => done(r)));

            /// <summary>
            /// The database answers on another thread: waits for the callback.
            /// </summary>
            private static TResult Wait<TResult>(Action<Action<TResult>> call) where TResult : class
            {
                // The callback writes result before Set, so once Wait returns true this thread
                // sees the answer.
                TResult result = null;
                using (var done = new ManualResetEventSlim())
                {
                    call(r =>
                    {
                        result = r;
                        done.Set();
                    });
                    // After 20 seconds without an answer the test fails with "no answer"; the
                    // event is disposed either way.
                    Assert.True(done.Wait(TimeSpan.FromSeconds(20)), "no answer");
                }

                return result;
            }
        }
    }
}
